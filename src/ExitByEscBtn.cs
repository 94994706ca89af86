using UnityEngine;

public class ExitByEscBtn : MonoBehaviour {

	public string levelName="ads";
	
	// Update is called once per frame
	void Update () {
		
		// Escape, which is also the Android back button, loads the named scene.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(levelName);
		}
	}
}
