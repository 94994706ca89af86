/*
 * Keeps the player's money in PlayerPrefs next to an MD5 of its decimal text. It shows the amount
 * through whichever GUI controller sits on the same object and can play a coin sound when money is
 * added.
 */
using UnityEngine;

public class PlayerMoney : MonoBehaviour
{
	public string preface;
	public bool withSound;

	private int money;
	private string clickSound = "coin_bay";

	private GUIController2 guiCtrl;
	private GarageGUIController garageGuiCtrl;

	void Awake()
	{
		guiCtrl = GetComponent<GUIController2>();
		garageGuiCtrl = GetComponent<GarageGUIController>();
	}

	void Start()
	{
		if (withSound)
		{
			this.gameObject.AddComponent<AudioSource>();
			this.GetComponent<AudioSource>().clip = Resources.Load(clickSound) as AudioClip;
			this.GetComponent<AudioSource>().playOnAwake = false;
		}
	
		LoadMoney();
	}

	/// <summary>
	/// If an amount is stored but its hash differs from the stored verify string, or that string is
	/// missing, money is reset to 0 and saved with a fresh hash. With no stored amount, calcedMoney
	/// stays null and money keeps its default 0.
	/// </summary>
	void LoadMoney()
	{
		string readMoney = null;
		string calcedMoney = null;
		string verifyField = Utilities.moneyVerifyField;
		
		if(PlayerPrefs.HasKey("money"))
		{
			money = PlayerPrefs.GetInt("money");
			
			calcedMoney = Utilities.Md5Sum(money + string.Empty);
		}
		
		if (PlayerPrefs.HasKey(verifyField))
		{
			readMoney = PlayerPrefs.GetString(verifyField);
		}
		
		if (calcedMoney != null && !calcedMoney.Equals(readMoney))
		{
			money = 0;
			
			SaveMoney();
		}

		// Here guiCtrl wins when both are present, while AddMoney updates both controllers.
		if(guiCtrl)
		{
			guiCtrl.ShowMoney(preface + money);
		}
		else if(garageGuiCtrl)
		{
			garageGuiCtrl.ShowMoney(preface + money);
		}
	}

	public int GetMoney()
	{
		return money;
	}

	public void AddMoney(int _money, bool sound)
	{
		money += _money;

		SaveMoney();

		if(guiCtrl)
		{
			guiCtrl.ShowMoney(preface + money, new Color(1f, 0f, 0f, 0.5f));
		}

		if(garageGuiCtrl)
		{
			garageGuiCtrl.ShowMoney(preface + money, new Color(1f, 0f, 0f, 0.5f));
		}

		if(withSound && sound)
		{
			this.GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Both keys are written together so that LoadMoney's hash check passes on the next load.
	/// </summary>
	private void SaveMoney()
	{
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetString(Utilities.moneyVerifyField, Utilities.Md5Sum(money + string.Empty));
	}
}
