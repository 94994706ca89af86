/*
 * Each physics step, moves this object to offsetY above a target and turns it to match only the
 * target's heading. SetTarget must be called before FixedUpdate runs.
 */
using UnityEngine;

public class CarArrow : MonoBehaviour {
	Transform target;

	Transform myTransform;

	public float offsetY = 20f;
	Vector3 offset;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		// The offset is built once here, so changing offsetY after Start has no effect.
		offset = new Vector3(0f, offsetY, 0f);
	}

	public void SetTarget(Transform _target)
	{
		target = _target;
	}

	void FixedUpdate () {
		myTransform.position = target.position + offset;
		myTransform.rotation = Quaternion.Euler(new Vector3(0f, target.rotation.eulerAngles.y, 0f));
	}
}
