/*
 * Sizes a GUITexture as a percentage of screen width or height while keeping the texture's
 * proportions. Start works out the scale for a square screen once, and SetScale then corrects it
 * by the screen's aspect ratio.
 */
using UnityEngine;

public class GUIAspectRatioScale : MonoBehaviour 
{
	public enum SizeBy {Width,Height};
	public SizeBy sizeBy;
	public float sizePercent;
	/// <summary>
	/// Used unchanged when there is no texture or its name is empty.
	/// </summary>
	private Vector2 scaleOnRatio1 = new Vector2 (0.1f, 0.1f);
		
	void Start () 
	{		
		if (GUITextureExist())
		{
			Texture2D texture = (Texture2D)GetComponent<GUITexture>().texture;
			float relativeSize = sizePercent * 0.01f;
			
			if (sizeBy == SizeBy.Width)
			{
				// Example: sizePercent 20 with a 200x100 texture gives (0.2, 0.1), and on a
				// 1920x1080 screen SetScale turns y into about 0.178.
				scaleOnRatio1 = new Vector2(relativeSize, relativeSize*((float)texture.height/texture.width));
			}
			else if (sizeBy == SizeBy.Height)
			{
				scaleOnRatio1 = new Vector2(relativeSize*((float)texture.width/texture.height), relativeSize);
			}
		}
		
		SetScale();
	}
	
	void SetScale()
	{
		if(sizeBy == SizeBy.Width)
		{
		float aspectRatio = (float) Screen.width / Screen.height;
		transform.localScale = new Vector3(scaleOnRatio1.x, aspectRatio * scaleOnRatio1.y, 1);
                    }
		else if (sizeBy == SizeBy.Height)
		{
			float aspectRatio = (float)Screen.height/Screen.width;
			transform.localScale = new Vector3(aspectRatio*scaleOnRatio1.x, scaleOnRatio1.y, 1);
		}
	}
	
	bool GUITextureExist()
	{
		return GetComponent<GUITexture>() && GetComponent<GUITexture>().texture != null && !GetComponent<GUITexture>().texture.name.Equals(string.Empty);
	}
}
