/*
 * Counts the direct children tagged Stuff once, in Awake. On every enable it zeroes the found
 * count and reactivates and reshows every child. GoldFind adds one to the found count.
 */
using UnityEngine;

public class CheckPoints : MonoBehaviour {

	int goldCount;
	int goldFinded;

	// Use this for initialization
	void Awake () {
		InitGO ();
		foreach (Transform child in transform) {
						if (child.tag == "Stuff") {
								goldCount++;
						}
				}
	}

	void OnEnable(){
		goldFinded = 0;
		foreach (Transform child in transform) {
			child.gameObject.SetActive(true);
			if(child.gameObject.GetComponent<MeshRenderer>())
				child.gameObject.GetComponent<MeshRenderer>().enabled = true;
				}
	}

	void InitGO(){
	}

	public void GoldFind(){
		goldFinded++;
	}

	void Complete(){
	}
}
