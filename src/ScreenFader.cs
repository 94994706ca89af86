/*
 * Fades an Image toward opaque white. After showLogoDelay seconds it fades the Image back to
 * transparent and, once alpha is nearly zero, loads nextLevelName if that is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour
{
	public string nextLevelName;
	public float fadeSpeed = 1.5f;
	public float showLogoDelay = 5f;

	private Image image;
	private Color32 colorTransparent = new Color32(255, 255, 255, 0);
	private Color32 colorOpaque = new Color32(255, 255, 255, 255);
	private bool up = true;
	private float fadeStart;

	void Awake()
	{
		image = GetComponent<Image>();
		image.color = colorTransparent;

		Invoke("ShowLogo", showLogoDelay);
	}

	void ShowLogo()
	{
		up = false;
		fadeStart = Time.time;
	}

	void Update()
	{
		if(up)
		{
			// fadeStart is 0 in this phase, so the blend factor grows with total time. Lerp clamps
			// it at 1 after 1/fadeSpeed seconds, about 0.67 s at 1.5.
			image.color = Color32.Lerp(image.color, colorOpaque, fadeSpeed * (Time.time - fadeStart));
		}
		else
		{
			image.color = Color32.Lerp(image.color, colorTransparent, fadeSpeed * (Time.time - fadeStart));
	
			if(image.color.a <= 0.01f)
			{
				if(nextLevelName != null && !nextLevelName.Equals(string.Empty))
				{
					Application.LoadLevel (nextLevelName);
				}
			}
		}
	}
}
