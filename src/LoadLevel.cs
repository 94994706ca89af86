/*
 * A button that unpauses audio and restores normal time before loading the named scene, or warns
 * when no name is set.
 */
using UnityEngine;

public class LoadLevel : Button1 {
	public string levelName;

	public override  void ButtonClick () {

		AudioListener.pause = false;
		Time.timeScale = 1f;

		if(levelName != null && !levelName.Equals(string.Empty)){
			Application.LoadLevel(levelName);
		} else {
			Debug.LogWarning("Level Scene not setup");
		}		
	}
}
