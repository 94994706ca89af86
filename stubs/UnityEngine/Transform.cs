// Stand-in for Unity's Transform: the hierarchy and local values, with world values computed from
// the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// Enumerates a copy, so children may be moved or destroyed on the way.
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (!ReferenceEquals(parentT, null))
				parentT.children.Remove(this);
			parentT = p;
			if (!ReferenceEquals(p, null))
				p.children.Add(this);
			// Only world position and rotation are restored, and localScale is left as it was.
			// Unity also adjusts scale so that the world scale stays the same under the new
			// parent.
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 position
		{
			get { return parentT ? parentT.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentT ? parentT.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return parentT ? parentT.rotation * localRotation : localRotation; }
			set { localRotation = parentT ? Quaternion.Inverse(parentT.rotation) * value : value; }
		}

		public Vector3 lossyScale { get { return parentT ? Vector3.Scale(parentT.lossyScale, localScale) : localScale; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale, p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
		}

		// About an axis in local space, as Unity's default Space.Self.
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public class RectTransform : Transform { }
}
