/*
 * When an object tagged CarCollider enters this trigger, reports this checkpoint's id to the
 * FinishTrigger on the object named Finish.
 */
using UnityEngine;

public class CheckpointTrigger : MonoBehaviour {
	public int id;
	Transform finishT;


	// Use this for initialization
	void Start () {
		InitGO ();
	}
	
	private void InitGO() {
		try{
			// Find returns null when no object matches, so reading transform throws, the catch
			// runs, and finishT stays unset.
			finishT = GameObject.Find("Finish").transform;
		}catch {
			Debug.LogWarning("GameObject Finish not found. This is NO GOOD !");
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "CarCollider" && finishT) {
			finishT.gameObject.GetComponent<FinishTrigger>().SetCheckPointState(id);
		}
	}

}
