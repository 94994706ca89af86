/*
 * Race countdown. StartTimer records the start time, and Update shows the time left in the
 * GUIText, posting the time-out message once when it reaches zero. SaveTime freezes the value,
 * InitRaceTime resets for a new race, and testMode shows time since level load.
 */
using UnityEngine;

public class Timer : MonoBehaviour 
{
	public float timeToWin;
	public bool testMode = false;

	public GUIController guiController;

	private float timeLeft;
	private bool isSaveTime = false;
	private bool startTimer = false;
	private float startTime;
	private bool msgSend = false;

	/// <summary>
	/// Always computes live time, even after SaveTime has frozen the display.
	/// </summary>
	public float GetTime()
	{
		return timeToWin - (Time.timeSinceLevelLoad - startTime);
	}

	public void SaveTime()
	{
		isSaveTime = true;

		// Freezes timeLeft, because Update stops recomputing it until InitRaceTime clears
		// isSaveTime.
		timeLeft = timeToWin - (Time.timeSinceLevelLoad - startTime);
	}

	public void StartTimer()
	{
		startTimer = true;
		
		startTime = Time.timeSinceLevelLoad;
	}

	/// <summary>
	/// Clears all flags and shows the full time; counting begins only after StartTimer.
	/// </summary>
	public void InitRaceTime(float time)
	{
		startTimer = false;

		isSaveTime = false;

		msgSend = false;

		timeToWin = time;

		this.GetComponent<GUIText>().text = "Time: " + timeToWin.ToString("0.00");
	}
	
	void Update () 
	{
		if(!testMode)
		{
			if(startTimer)
			{
				if(!isSaveTime)
				{
					timeLeft = timeToWin - (Time.timeSinceLevelLoad - startTime);
				}

				// Example: with timeToWin 60, a start at 10 s and now 25 s, 60 - 15 = 45 is shown.
				if(timeLeft > 0)
				{
					this.GetComponent<GUIText>().text = "Time: " + timeLeft.ToString("0.00");
				}
				else
				{
					this.GetComponent<GUIText>().text = "Time is out ";
					
					// msgSend limits ShowMissionTimeIsOut to one call per race.
					if(!msgSend)
					{
						guiController.ShowMissionTimeIsOut();
						
						msgSend = true;
					}
				}
			}
			else
			{
				this.GetComponent<GUIText>().text = "Time: " + timeToWin.ToString("0.00");
			}
		}
		else
		{
			this.GetComponent<GUIText>().text = "Time: " + Time.timeSinceLevelLoad.ToString("0.00");
		}
	}
}
