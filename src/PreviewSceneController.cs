/*
 * Waits waitForAds seconds, then loads the scene named by the saved playerLevel, capped at the
 * last entry of levels. WaitAds can cancel that pending load, load at once, or schedule it again.
 */
using UnityEngine;

public class PreviewSceneController : MonoBehaviour
{
	public string[] levels;
	public float waitForAds = 5f;

	private int currentLevel = 0;

	void Start()
	{
		if(PlayerPrefs.HasKey("playerLevel"))
		{
			currentLevel = PlayerPrefs.GetInt("playerLevel");
		}
		
		// Example: with 4 levels and a saved 7, currentLevel becomes 3 and playerLevel is saved as
		// 2.
		if(currentLevel >= levels.Length - 1)
		{
			currentLevel = levels.Length - 1;
			PlayerPrefs.SetInt("playerLevel", levels.Length - 2);
		}

		Invoke("LoadGame", waitForAds);
	}

	void LoadGame()
	{
		Application.LoadLevel(levels[currentLevel]);
	}

	public void WaitAds(bool wait)
	{
		if(wait)
		{
			CancelInvoke("LoadGame");
		}
		else
		{
			LoadGame();
		}
	}

	public void WaitAds(float delay)
	{
		Invoke("LoadGame", delay);
	}
}
