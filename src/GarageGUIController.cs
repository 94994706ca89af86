/*
 * Shows the garage's money text and can flash it in another colour for one second before it goes
 * back to the colour the text had at Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GarageGUIController : MonoBehaviour
{
	public GameObject dialogShowVideo;
	public GameObject dialogTimeRemain;
	public GameObject money;

	private Text moneyTxt;
	private Color moneyColor;

	void Awake()
	{
		moneyTxt = money.GetComponent<Text>();
		// Kept once, so overlapping flashes always return to the real colour.
		moneyColor = moneyTxt.color;
	}

	public void ShowMoney(string message)
	{
		moneyTxt.text = message;
	}

	public void ShowMoney(string message, Color clr)
	{
		ShowMoney(message);
		StartCoroutine(ChangeColor(clr));
	}

	IEnumerator ChangeColor(Color clr)
	{
		moneyTxt.color = clr;
		// WaitForSeconds counts scaled game time, so while Time.timeScale is zero the flashed
		// colour stays.
		yield return new WaitForSeconds(1f);
		moneyTxt.color = moneyColor;
	}
}
