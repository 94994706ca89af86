// Stand-in for Standard Assets' AutoCam camera rig: sits on the target, same position and rotation.
using UnityEngine;

public class AutoCam : MonoBehaviour
{
	Transform target;

	public Transform Target => target;

	public void SetTarget(Transform newTarget) { target = newTarget; }

	void LateUpdate()
	{
		if (target == null)
			return;
		transform.position = target.position;
		transform.rotation = target.rotation;
	}
}
