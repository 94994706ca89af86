using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
	public GameObject playerCar;
	public GameObject playerFPS;
	public float exitDistance = 3f;
	public float resurrectionDelay = 10f;
	public int health = 100;
	public int damage = 1;

	[System.NonSerialized]
	public bool PlayerInCar = true;

	private GUIController2 guiCtrl;
	private PlayerMoney playerMoney;
	private CarEntrance entrance;
	private bool paused;
	private bool expired;

	void Awake()
	{
		guiCtrl = GetComponent<GUIController2>();
		playerMoney = GetComponent<PlayerMoney>();
	}

	void Start()
	{
		// The level starts in the car, so the animals start by watching the car.
		SendPlayer();
	}

	void Update()
	{
		// On foot the button shows only while the player stands at the car's entrance.
		if (!PlayerInCar)
			guiCtrl.ShowEnterExitCarBtn(entrance.onTriggerEnter);
	}

	/// <summary>
	/// Called from GameCarList.Awake, possibly before this Awake, so it uses no Awake fields.
	/// </summary>
	public void SetPlayerCar(Transform car)
	{
		playerCar = car.gameObject;
		entrance = car.GetComponentInChildren<CarEntrance>(true);
		CarArrow arrow = FindObjectOfType<CarArrow>();
		if (arrow)
			arrow.SetTarget(car);
	}

	GameObject Player
	{
		get { return PlayerInCar ? playerCar : playerFPS; }
	}

	void SendPlayer()
	{
		foreach (Enemy2 e in FindObjectsOfType<Enemy2>())
			e.gameObject.SendMessage("FindPlayer", Player);
	}

	public void EnterExitCar()
	{
		if (PlayerInCar)
			playerFPS.transform.position = playerCar.transform.position + playerCar.transform.right * exitDistance;
		else if (!entrance.onTriggerEnter)
			return;

		PlayerInCar = !PlayerInCar;
		playerFPS.SetActive(!PlayerInCar);
		guiCtrl.ShowCarControls(PlayerInCar);
		if (PlayerInCar)
			guiCtrl.ShowEnterExitCarBtn(true);
		SendPlayer();
	}

	public void PlayerReward(int money)
	{
		playerMoney.AddMoney(money, true);
		guiCtrl.ShowFloatingMessage("+" + money);
	}

	/// <summary>
	/// Sent by Enemy2.GetAnimal just before the animal is deactivated.
	/// </summary>
	void Resurrection(GameObject animal)
	{
		StartCoroutine(Resurrect(animal));
	}

	IEnumerator Resurrect(GameObject animal)
	{
		yield return new WaitForSeconds(resurrectionDelay);
		// Messages do not reach inactive objects, so the animal is activated first.
		animal.SetActive(true);
		animal.SendMessage("FindPlayer", Player);
		animal.GetComponent<Enemy2>().Resurrection();
	}

	public void PlayerDamaged()
	{
		health -= damage;
		guiCtrl.damagedGui.SetActive(true);
		if (health <= 0)
		{
			guiCtrl.gameOverGui.SetActive(true);
			SetPlay(false);
		}
	}

	public void PlayerTakeAllCheckpoints()
	{
		PlayerPrefs.SetInt("playerLevel", PlayerPrefs.GetInt("playerLevel", 0) + 1);
		Application.LoadLevel("preview");
	}

	public void TrialExpired(bool _expired)
	{
		expired = _expired;
		SetPlay(!expired);
	}

	public void PauseGame()
	{
		paused = !paused;
		guiCtrl.Pause(paused, PlayerInCar);
		SetPlay(!paused);
	}

	/// <summary>
	/// Play resumes only when nothing holds it: not paused, trial not expired, player alive.
	/// </summary>
	void SetPlay(bool play)
	{
		play &= !paused && !expired && health > 0;
		AudioListener.pause = !play;
		Time.timeScale = play ? 1 : 0.000000001f;
	}
}
