/*
 * Limits the unpaid game by counting animal kills in PlayerPrefs alongside an MD5 check. When the
 * count passes kill, it tells GameController the trial expired and shows trialGui. Buying the full
 * version stores a code that lifts the limit, both now and at later starts.
 */
using UnityEngine;

public class Trial : MonoBehaviour
{
	public GameObject trialGui;
	private int fullVersion = 0;
	private int animalKilled = 0;
	public int kill;

	void Start()
	{
		fullVersion = LoadVersionState();
		animalKilled = LoadAnimalKilled();

		// Expiry needs more than kill kills; with kill 10, the 11th kill ends the trial.
		if(fullVersion == 0 && animalKilled > kill)
		{
			GetComponent<GameController>().TrialExpired(true);
			trialGui.SetActive(true);
		}
		else
		{
			trialGui.SetActive(false);
		}
	}

	public void KillAnimal()
	{
		// After the full version is bought, kills are no longer counted or saved.
		if(fullVersion == 0)
		{
			animalKilled++;
			
			PlayerPrefs.SetInt(Utilities.animalKilledField, animalKilled);
			PlayerPrefs.SetString(Utilities.animalKilledVerifyField, Utilities.Md5Sum(animalKilled.ToString()));

			if(animalKilled > kill)
			{
				GetComponent<GameController>().TrialExpired(true);
				trialGui.SetActive(true);
			}
		}
	}

	/// <summary>
	/// fullVersion is persisted only as the stored code, which the next Start reads back through
	/// LoadVersionState.
	/// </summary>
	public void BuyedFullVersion()
	{
		fullVersion = 1;
		PlayerPrefs.SetString(Utilities.fullVersionField, Utilities.fullVersionCode);
		trialGui.SetActive(false);

		GetComponent<GameController>().TrialExpired(false);
	}

	int LoadVersionState()
	{
		string readCode = PlayerPrefs.GetString(Utilities.fullVersionField, string.Empty);

		if(readCode == Utilities.fullVersionCode)
		{
			return 1;
		}

		return 0;
	}

	int LoadAnimalKilled()
	{
		int readKill = PlayerPrefs.GetInt(Utilities.animalKilledField, 0);
		
		string calcedKill = Utilities.Md5Sum(readKill.ToString());
		
		string readKillCode = PlayerPrefs.GetString(Utilities.animalKilledVerifyField, string.Empty);
		
		// A negative count, or a positive count whose hash does not match, is replaced by kill + 1
		// and saved, so the trial starts expired. A count of 0 skips the hash check.
		if(readKill < 0 || (readKill > 0 && !calcedKill.Equals(readKillCode)))
		{
			readKill = kill + 1;
			
			PlayerPrefs.SetInt(Utilities.animalKilledField, readKill);
			PlayerPrefs.SetString(Utilities.animalKilledVerifyField, Utilities.Md5Sum(readKill.ToString()));
		}

		// Writes the zero pair so both keys exist from the first run.
		if(readKill == 0)
		{
			PlayerPrefs.SetInt(Utilities.animalKilledField, readKill);
			PlayerPrefs.SetString(Utilities.animalKilledVerifyField, Utilities.Md5Sum(readKill.ToString()));
		}
		
		return readKill;
	}
}
