using UnityEngine;

/// <summary>
/// Hides this object's GUIText on load and shows it again after hideTime seconds.
/// </summary>
public class ButtonHide : MonoBehaviour {
public float hideTime = 1.0f;

	void Awake(){
		// disable the component at start
		if(GetComponent<GUIText>())
			GetComponent<GUIText>().enabled = false;
	}

	// Use this for initialization
	void Start () {
		Invoke("UnhideButton",hideTime);
	}
	
	void UnhideButton(){
		// unhide the button
		if(GetComponent<GUIText>())
			GetComponent<GUIText>().enabled = true;
	}
}
