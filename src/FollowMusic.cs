using UnityEngine;

public class FollowMusic : MonoBehaviour
{
	public Transform target;
	private Transform m_Transform;
			
	void Start()
	{
		m_Transform=transform;
	}

	// Update is called once per frame
	void Update ()
	{
		// Copies only position each frame, so the source's rotation never follows.
		m_Transform.position = target.position;
	}
}
