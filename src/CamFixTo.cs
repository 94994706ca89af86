using UnityEngine;

public class CamFixTo : MonoBehaviour {
	public Transform target;
	Transform myTransform;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// LateUpdate is called once per frame
	void LateUpdate () {
		if(target){
			myTransform.position = target.position;
			myTransform.rotation = target.rotation;
		}
	}
}
