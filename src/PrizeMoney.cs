/*
 * Records which money packs have been collected as a PlayerPrefs string with one '1' or '0' per
 * entry of pack, hiding collected packs on load. GoldFind adds prizeAmount and marks as '0' each
 * pack whose renderer is disabled.
 */
using UnityEngine;

public class PrizeMoney : MonoBehaviour 
{
	public int prizeAmount;
	public PlayerMoney money;
	public Transform[] pack;
	private string moneyPack;

	void Awake()
	{
		if(PlayerPrefs.HasKey("moneyPack"))
		{
			moneyPack = PlayerPrefs.GetString("moneyPack");
		}
		else
		{
			// MoneyPackInit also fills the moneyPack field, so on first run the loop below sees
			// all '1's.
			PlayerPrefs.SetString("moneyPack", MoneyPackInit() );
		}
		
		for(int i = 0; i < pack.Length; i++){
			if(moneyPack[i] == '0')
			{
				pack[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
				pack[i].gameObject.SetActive(false);
			}
		}
	}
	
	string MoneyPackInit()
	{
		for(int i = 0; i < pack.Length; i++)
		{
			moneyPack += "1";
		}
		
		return moneyPack;
	}

	public void GoldFind()
	{
		money.AddMoney(prizeAmount, false);

		for(int i = 0; i < pack.Length; i++)
		{
			// A pack is marked only if its MeshRenderer is already disabled when GoldFind runs.
			if(pack[i].gameObject.GetComponent<MeshRenderer>().enabled == false)
			{
				if(moneyPack[i] == '1')
				{
					moneyPack = moneyPack.Remove(i, 1);
					moneyPack = moneyPack.Insert(i, "0");
				}
			}
		}
	
		PlayerPrefs.SetString("moneyPack", moneyPack);
	}
}
