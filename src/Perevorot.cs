/*
 * Watches this trigger for objects tagged Terrain. While the player is in the car, touching
 * terrain hides the enter/exit car button and shows the reset button, and leaving the terrain
 * swaps them back.
 */
using UnityEngine;

public class Perevorot : MonoBehaviour
{
	/// <summary>
	/// The flag is static, so every instance shares it, and any instance's Awake clears it.
	/// </summary>
	private static bool isTriggered = false;

	private GUIController2 guiCtrl;
	private GameController gameCtrl;

	void Awake()
	{
		isTriggered = false;
		guiCtrl	= GameObject.FindGameObjectWithTag("MAIN").GetComponent<GUIController2>();
		gameCtrl = GameObject.FindGameObjectWithTag("MAIN").GetComponent<GameController>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Terrain" && !isTriggered)
		{
			isTriggered = true;
			
			if (gameCtrl.PlayerInCar)
			{
				guiCtrl.ShowEnterExitCarBtn (false);
				guiCtrl.resetCarBtn.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Repeats the Enter check on every frame of overlap, so the buttons still switch if the flag
	/// was false while terrain was already inside the trigger.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (!isTriggered && other.gameObject.tag == "Terrain")
		{
			isTriggered = true;
			
			if (gameCtrl.PlayerInCar)
			{
				guiCtrl.ShowEnterExitCarBtn (false);
				guiCtrl.resetCarBtn.SetActive (true);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Terrain" && isTriggered)
		{
			isTriggered = false;
			
			if (gameCtrl.PlayerInCar)
			{
				guiCtrl.ShowEnterExitCarBtn (true);
				guiCtrl.resetCarBtn.SetActive (false);
			}
		}
	}

	public bool IsTriggered
	{
		get { return isTriggered; }
	}
}
