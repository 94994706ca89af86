/*
 * A spinning pickup. When an object tagged Player enters its trigger, it plays a click sound
 * loaded from Resources, hides its mesh and collider, and sends CheckpointTriggered to its parent.
 * It then deactivates once the clip has finished, or at once if the clip failed to load.
 */
using UnityEngine;

public class CheckCube : MonoBehaviour {
	public float rotateSpeed = 50;
	string clickSound = "click_word";

	// Use this for initialization
	void Start () {
		gameObject.AddComponent<AudioSource>();
		GetComponent<AudioSource>().clip = Resources.Load(clickSound) as AudioClip;
	}
	
	// Update is called once per frame
	void Update () {
		// A zero or negative speed stops the spinning.
		if(rotateSpeed > 0)
			Rotate();
	}

	void Rotate(){
		transform.Rotate(Vector3.up, rotateSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Restores the renderer and collider hidden on pickup, so reactivating the object makes it
	/// collectable again.
	/// </summary>
	void OnEnable(){
		if(GetComponent<MeshRenderer>())
			GetComponent<MeshRenderer>().enabled = true;
		GetComponent<Collider>().enabled = true;
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){

			GetComponent<AudioSource>().Play();

			if(GetComponent<MeshRenderer>())
				GetComponent<MeshRenderer>().enabled = false;
			GetComponent<Collider>().enabled = false;

			transform.parent.SendMessage("CheckpointTriggered");

			// disable if no audio clip
			if(GetComponent<AudioSource>().clip)
				Invoke("Deactivate", GetComponent<AudioSource>().clip.length);
			else
				Deactivate();
		}
	}

	private void Deactivate(){
		gameObject.SetActive(false);
	}
}
