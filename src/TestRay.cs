/*
 * Casts a ray along the object's local left for distance units. It returns the nearest non-trigger
 * hit point, or Vector3.zero when nothing solid is hit.
 */
using System;
using UnityEngine;
using System.Collections;

public class TestRay : MonoBehaviour
{
	public int distance = 100;
	private Transform m_Transform;
	private string dontClipTag = "Player";
	private RayHitComparer rayHitComparer;
	private RaycastHit nearestHit;

	void Start ()
	{
		m_Transform = transform;
		rayHitComparer = new RayHitComparer();
	}

	void Update ()
	{
	}

	public Vector3 DoRayCast()
	{
		bool found = false;

		// The vector's length equals distance, so DrawRay shows the full range, while RaycastAll
		// treats it as a direction and takes its range from the third argument.
		Vector3 direction = transform.TransformDirection(Vector3.left) * distance;

		Debug.DrawRay(m_Transform.position, direction, Color.green);
		RaycastHit[] hits = Physics.RaycastAll(m_Transform.position, direction, distance);
		// Sorted nearest first, so the first non-trigger hit sets minDistance and no later hit can
		// replace it.
		Array.Sort(hits, rayHitComparer);
		
		float minDistance = Mathf.Infinity;
		
		for (int i = 0; i < hits.Length; i++)
		{
			if(hits[i].distance < minDistance && !hits[i].collider.isTrigger)
			{
				minDistance = hits[i].distance;
				nearestHit = hits[i];
				found = true;
			}
		}

		if(found)
		{
			return nearestHit.point;
		}

		// A real hit exactly at the world origin returns the same value as no hit.
		return Vector3.zero;
	}

	/// <summary>
	/// Orders boxed RaycastHit values by distance for the non-generic Array.Sort.
	/// </summary>
	public class RayHitComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return ((RaycastHit)x).distance.CompareTo(((RaycastHit)y).distance);
		}
	}
}
