using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GUIController2 : MonoBehaviour
{
	public GameObject pauseGUI;			//Панель паузы
	public GameObject pedalsGUI;		//панель с кнопками управления тачкой(стрелки, руль)
	public GameObject buttonsGUI;		//панель с кнопками тачки(стрелки, руль)
	public GameObject enterExitBtn;		//кнопка выйти/войти в тачку
	public GameObject changeCamBtn;		//кнопка сменить камеру
	public GameObject resetCarBtn;		//кнопка перевернуть тачку
	public GameObject btnPause;			//кнопка пауза
	public GameObject statisticPanel;	//панель статистики( убиство, деньги)
	public GameObject damagedGui;
	public GameObject gameOverGui;

    public GameObject messagesGUI;      //панель сообщений
    public GameObject money;
    public GameObject floatingMessages; //текст сообщений

	public Text score;//количество денег игрока
	private Text moneyTxt;
	private Color moneyColor;
	private int flashes;

	void Awake()
	{
		moneyTxt = money.GetComponent<Text>();
	}

	/// <summary>
	/// Pedals and the camera button come back on resume only when showCarControls is true; the
	/// other controls always follow the pause state.
	/// </summary>
	public void Pause(bool pause, bool showCarControls)
	{
		pauseGUI.SetActive(pause);

		btnPause.SetActive(!pause);
		buttonsGUI.SetActive(!pause);

		if(showCarControls)
		{
			pedalsGUI.SetActive(!pause);			
			changeCamBtn.SetActive(!pause);
		}
		else
		{
			pedalsGUI.SetActive(false);	
			changeCamBtn.SetActive(false);			
		}

		messagesGUI.SetActive(!pause);
    }

	public void ShowCarControls(bool show)
	{
		pedalsGUI.SetActive(show);			
		changeCamBtn.SetActive(show);
	}

	public void ShowEnterExitCarBtn(bool show)
	{
		enterExitBtn.SetActive(show);
	}

    public void ShowMoney(string message)
    {
		moneyTxt.text = message;
    }

	public void ShowMoney(string message, Color clr)
	{
		moneyTxt.text = message;
		// Flashes may overlap: the colour from before the first comes back 1 s after the last.
		StartCoroutine("ChangeColor", clr);
	}

	IEnumerator ChangeColor(Color clr)
	{
		if (flashes++ == 0)
			moneyColor = moneyTxt.color;
		moneyTxt.color = clr;
		yield return new WaitForSeconds(1.0f);
		if (--flashes == 0)
			moneyTxt.color = moneyColor;
	}

    public void ShowFloatingMessage(string msg)
    {
        // worldPositionStays is false, so the new message takes the messages panel's layout and
        // scale.
        GameObject go = (GameObject)Instantiate(floatingMessages, Vector3.zero, Quaternion.identity);
        go.transform.SetParent(messagesGUI.transform, false);
        go.GetComponent<Text>().text = msg;
    }
}
