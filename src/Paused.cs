using UnityEngine;

/// <summary>
/// Each SetPause call toggles the race pause through the GUIController.
/// </summary>
public class Paused : MonoBehaviour
{
	private GUIController guiController;
	private bool paused;

	void Awake()
	{
		InitGO();
	}

	private void InitGO()
	{
		try
		{
			guiController = GameObject.Find("GUIController").GetComponent<GUIController>();
		}
		catch
		{
			Debug.LogWarning("GameObject GUIController not found. This is NO GOOD !");
		}
	}

	public void SetPause()
	{
		if (!guiController)
			return;
		paused = !paused;
		if (paused)
			guiController.Paused();
		else
			guiController.Unpaused();
	}
}
