/*
 * Hides the listed meshes while this component is enabled and shows them again when it is
 * disabled, skipping null entries.
 */
using UnityEngine;

public class DriverCamera : MonoBehaviour {

	public Transform[] meshes;
	// Use this for initialization
	void Start () {
		
	}

	void OnEnable()
	{
		foreach(Transform m in meshes)
		{
			if (m!=null)
			m.gameObject.SetActive(false);
		}
	}

	void OnDisable()
	{
		foreach(Transform m in meshes)
		{
			if (m!=null)
			m.gameObject.SetActive(true);
		}
	}
}
