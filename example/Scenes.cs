// The host's part: the game's scenes built in code, with the objects, names, tags and inspector
// fields that the scripts look up, registered for Application.LoadLevel.
using System;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Both level names are given the same builder, so level1 and level2 build the same scene.
	/// </summary>
	public static void Register()
	{
		Engine.Register("splash", Splash);
		Engine.Register("preview", Preview);
		Engine.Register("level1", Level);
		Engine.Register("level2", Level);
	}

	/// <summary>
	/// Extra component types go to the GameObject constructor; SetParent with false keeps the local
	/// values, and a null parent leaves the object at the root.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>
	/// The set callback fills inspector fields right after AddComponent; inside Engine.Build, Awake
	/// waits until the whole scene is built, so these values are already in place when Awake reads
	/// them.
	/// </summary>
	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null)
			set(c);
		return c;
	}

	public static Text Label(string name, Transform parent) { return Add<Text>(Obj(name, parent, typeof(RectTransform))); }

	public static void Splash()
	{
		// ScreenFader goes on the same object as the logo Image, with preview as its
		// nextLevelName.
		Add<ScreenFader>(Add<Image>(Obj("Logo")).gameObject, f => { f.nextLevelName = "preview"; f.showLogoDelay = 2; });
		Add<Social2>(Obj("Social"));
	}

	public static void Preview()
	{
		Add<PreviewSceneController>(Obj("Preview"), p => { p.levels = new[] { "level1", "level2" }; p.waitForAds = 1; });
	}

	// The hunting level: MAIN with its controllers and GUI, the car list, the camera, the on-foot
	// player and the animals on their spawn points.
	public static void Level()
	{
		Transform gui = Obj("GUI").transform;
		GameObject main = Obj("MAIN");
		main.tag = "MAIN";
		GameObject fps = Obj("PlayerFPS");
		fps.tag = "PlayerFPS";
		Add<Collider>(fps);
		// Inactive at first because play starts in the car; GameController.EnterExitCar activates
		// it when the player gets out.
		fps.SetActive(false);
		// Only playerFPS is set here; playerCar comes from GameCarList calling SetPlayerCar.
		Add<GameController>(main, g => g.playerFPS = fps);
		// Made as a prefab, so it gets no callbacks and no search finds it until Instantiate
		// copies it.
		GameObject prefab = Engine.Prefab("FloatingMessage", typeof(RectTransform));
		Add<Text>(prefab);
		Add<FloatingMessages>(prefab);
		GUIController2 ui = Add<GUIController2>(main, g =>
		{
			g.pauseGUI = Obj("PauseGUI", gui);
			g.pedalsGUI = Obj("Pedals", gui);
			g.buttonsGUI = Obj("Buttons", gui);
			g.enterExitBtn = Obj("EnterExit", gui);
			g.changeCamBtn = Obj("ChangeCam", gui);
			g.resetCarBtn = Obj("ResetCar", gui);
			g.btnPause = Obj("BtnPause", gui);
			g.statisticPanel = Obj("Statistic", gui);
			g.damagedGui = Obj("Damaged", gui);
			g.gameOverGui = Obj("GameOver", gui);
			g.messagesGUI = Obj("Messages", gui, typeof(RectTransform));
			g.money = Label("Money", gui).gameObject;
			g.score = Label("Score", gui);
			g.floatingMessages = prefab;
		});
		// These panels start hidden; GameController turns damagedGui and gameOverGui on when the
		// player is hurt or dies.
		foreach (GameObject hidden in new[] { ui.pauseGUI, ui.resetCarBtn, ui.damagedGui, ui.gameOverGui })
			hidden.SetActive(false);
		Add<PlayerMoney>(main, m => { m.preface = "Money: "; m.withSound = true; });
		Add<Stats>(main, s =>
		{
			s.scoreTxt = Label("Kills score", gui);
			// Traced: i = 0 gives a deer worth 10, i = 1 a lion worth 20, each with its own kill
			// and sum labels.
			s.animalEntity = new Stats.AnimalClass[2];
			for (int i = 0; i < 2; i++)
				s.animalEntity[i] = new Stats.AnimalClass { animalType = i == 0 ? Animal.deer : Animal.lion, animalScore = 10 * (i + 1),
					animalKillCountTxt = Label("Kills", gui), animalScoreSumTxt = Label("Sum", gui) };
		});
		GameObject trialGui = Obj("TrialGUI", gui);
		Add<Trial>(main, t => { t.trialGui = trialGui; t.kill = 10; });
		Add<CarButtons>(main);
		Add<Purchaser>(main);

		Transform cars = Add<GameCarList>(Obj("Cars List")).transform;
		for (int i = 0; i < 2; i++)
			Car("Car" + i, cars);
		Obj("StartPoint").transform.position = new Vector3(500, 0, 500);
		Add<AutoCam>(Obj("Camera"));
		Add<CarArrow>(Obj("CarArrow"));

		Transform points = Add<SpawnPoints>(Obj("SpawnPoints")).transform;
		Transform animals = Obj("Animals").transform;
		points.GetComponent<SpawnPoints>().animals = animals;
		for (int i = 0; i < 4; i++)
		{
			// Traced: the points sit at (100, 0, 100), (350, 0, 300), (600, 0, 100) and (850, 0,
			// 300); one animal is made per point, the last a lion.
			Obj("Spawn" + i, points).transform.position = new Vector3(100 + 250 * i, 0, 100 + 200 * (i % 2));
			AnimalObj(i == 3 ? Animal.lion : Animal.deer, animals);
		}
	}

	public static GameObject Car(string name, Transform parent)
	{
		GameObject car = Obj(name, parent);
		car.tag = "Player";
		Add<Rigidbody>(car, r => r.isKinematic = true);
		Add<Collider>(car);
		GameObject body = Obj("CarCollider", car.transform);
		body.tag = "CarCollider";
		Add<Collider>(body, c => c.isTrigger = true);
		Add<Perevorot>(body);
		GameObject door = Obj("Entrance", car.transform);
		// The entrance trigger sits 2 units to the side; GameController reads its
		// CarEntrance.onTriggerEnter before letting the player back in.
		door.transform.localPosition = new Vector3(2, 0, 0);
		Add<Collider>(door, c => c.isTrigger = true);
		Add<CarEntrance>(door);
		return car;
	}

	public static Enemy2 AnimalObj(Animal type, Transform parent)
	{
		GameObject a = Obj(type.ToString(), parent);
		Add<Rigidbody>(a);
		Add<Animation>(a);
		CapsuleCollider body = Add<CapsuleCollider>(a);
		// A child trigger whose rootObject points back at the animal; Program sends the player's
		// trigger contact to this child.
		GameObject hit = Obj("Damage", a.transform);
		Add<Collider>(hit, c => c.isTrigger = true);
		Add<Damage>(hit, d => d.rootObject = a);
		return Add<Enemy2>(a, e =>
		{
			e.animal = type;
			e.Myself = a.transform;
			e.body = body;
			e.anims = new[] { "walk", "idle1" };
			e.walkAnimName = "walk";
			e.idle1AnimName = "idle1";
			e.idle2AnimName = "idle2";
			e.runAnimName = "run";
			e.attackAnimName = "attack";
			e.attackRange = 3;
			e.moneyAward = 100;
		});
	}
}
