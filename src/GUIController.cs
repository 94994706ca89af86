/*
 * Drives the race HUD: it starts and reads the race timer, shows the win label, switches the pause
 * and time-out menus, and writes the mission progress text. RaceOver arrives from the finish
 * trigger and goes through MissionComplete, which saves the time if any remains. It then sets the
 * finish button to next level or restart. Pausing mutes audio, nearly stops game time and swaps
 * the pedals for the menu, and unpausing undoes those same steps.
 */
using UnityEngine;

public class GUIController : MonoBehaviour
{
	public Transform pedals;
	public Transform menuPause;
	public Transform menuTimeIsOut;
	public Transform countdown;
	public Transform timerT;
	public Transform missionStatus;
	public Transform buttonFinishT;
	public Transform brief;
	public Transform labelYouWinT;
	public Transform moneyT;
	public GUIText briefText;
	public GUITexture briefPic;
	
	private string prefaceStr;
	private string epilogueStr;
	
	private float delayBetweenMissions = 10;
		
	/// <summary>
	/// Private, but still reached because SendMessage calls methods by name whatever their access.
	/// </summary>
	private void RaceOver()
	{
		// Read before MissionComplete, which may save the time.
		bool timeLeft = timerT.GetComponent<Timer>().GetTime() > 0;
		MissionComplete();
		buttonFinishT.GetComponent<ButtonFinish>().SetState(timeLeft ? State.NextLevel : State.Restart);
	}


	public void SetTimer (float outTime)
	{
		timerT.gameObject.SetActive(true);
   		timerT.GetComponent<Timer>().InitRaceTime(outTime);
	}


	public void MissionComplete()
	{
		Timer timer = timerT.GetComponent<Timer>();
		if (timer.GetTime()>0)
		{
			timer.SaveTime();
		}

		ShowWinLabels();
		// Five seconds later, HideWinLabels also hides the timer and the mission status.
		Invoke("HideWinLabels", 5);
	}

	public void ShowWinLabels()
	{
		labelYouWinT.gameObject.SetActive(true);
	}

	public void HideWinLabels()
	{
		labelYouWinT.gameObject.SetActive(false);

		timerT.gameObject.SetActive(false);
		missionStatus.gameObject.SetActive(false);
	}

	public void Unpaused()
	{
		AudioListener.pause = false;
        		Time.timeScale = 1;
		foreach (Transform child in menuPause)
		{
			child.gameObject.SetActive(false);
		}
		pedals.gameObject.SetActive(true);
	}

	public void Paused()
	{
		AudioListener.pause = true;
		// A tiny positive scale rather than zero; every child of the pause menu is switched on
		// together.
		Time.timeScale = 0.000000001f;
		foreach (Transform child in menuPause)
		{
			child.gameObject.SetActive(true);
		}
		pedals.gameObject.SetActive(false);
	}
		
	public void SetMissionString(string preface, string epilogue)
	{	
		prefaceStr = preface;
		epilogueStr = epilogue;

		// With both parts empty, the status is cleared instead of showing only the number 0.
		if (prefaceStr.Equals(string.Empty) && epilogueStr.Equals(string.Empty))
		{
			missionStatus.gameObject.GetComponent<GUIText>().text = string.Empty;
		}
		else
		{
			missionStatus.gameObject.GetComponent<GUIText>().text = prefaceStr + " 0 " + epilogueStr;
		}
	}
	
	public void SetMissionString(string message)
	{
		missionStatus.gameObject.GetComponent<GUIText>().text = message;
	}
	

	public void HideBrief(bool accept)
	{
	}
	

	private void AudioListenerUnpause()
	{
		AudioListener.pause = false;
	}
	

	public void ShowStartMissionButton()
	{      
	}


	private void ShowStartMissionBtn()
	{
	}
	
	public void UpdateMissionStatus(string value)
	{
		// Example: preface "Coins", value "3" and epilogue "of 10" give "Coins 3 of 10".
		missionStatus.gameObject.GetComponent<GUIText>().text = prefaceStr + " " + value + " " + epilogueStr;
	}
	
	public void StartCountdown()
	{
		countdown.gameObject.SetActive(true);		
	}
	
	public void ShowMissionTimeIsOut()
	{
		AudioListener.pause = true;
		Time.timeScale = 0.000000001f;
		pedals.gameObject.SetActive(false);
		menuTimeIsOut.gameObject.SetActive(true);
	}
	
	public void HideMissionTimeIsOut()
	{	
		AudioListener.pause = false;
        		Time.timeScale = 1;
		pedals.gameObject.SetActive(true);
		menuTimeIsOut.gameObject.SetActive(false);
	}
	
	public void ShowMoney(string money, Color color)
	{
	}
	
	public void ShowMoney(string money)
	{
	}
}
