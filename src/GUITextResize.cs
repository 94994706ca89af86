/*
 * Scales the GUIText font with screen height: size 24 at basicHeight 480 becomes 54 on a
 * 1080-pixel screen.
 */
using UnityEngine;

public class GUITextResize : MonoBehaviour 
{
	public int basicHeight=480;
	
	void Awake () 
	{
		if (GetComponent<GUIText>())
		{
			float percent = (float)GetComponent<GUIText>().fontSize/basicHeight;
			
			int size = Mathf.RoundToInt(Screen.height*percent);
			
			GetComponent<GUIText>().fontSize = size;
		}
	}
}
