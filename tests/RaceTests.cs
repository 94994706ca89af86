/*
 * Runs the race and garage UI on scenes built in code. Race builds a kinematic Player car with a
 * CarCollider child and a GUIController whose GUIText parts include timer, countdown and finish
 * button. It also adds a Continue button under the pause menu, a finish trigger expecting two
 * checkpoints and two checkpoint triggers, then starts the countdown. Garage registers and loads a
 * scene with two coloured cars, a daily bonus and a purchase lock, and returns its
 * GarageController.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class RaceTests : Host
{
	static GUIController Race(float time)
	{
		GUIController g = null;
		Engine.Build(() =>
		{
			GameObject car = Obj("Car"), cc = Obj("CC", car.transform, typeof(Collider));
			car.tag = "Player";
			cc.tag = "CarCollider";
			// The car stays kinematic until the countdown releases it.
			Add<Rigidbody>(car, r => r.isKinematic = true);
			Transform T(string n, Transform p = null) => Obj(n, p, typeof(GUIText)).transform;
			g = Add<GUIController>(Obj("GUIController"), u =>
			{
				u.pedals = T("P");
				u.menuPause = T("M");
				u.menuTimeIsOut = T("O");
				u.missionStatus = T("S");
				u.labelYouWinT = T("W");
				u.timerT = Add<Timer>(T("T").gameObject, t => t.guiController = u).transform;
				u.countdown = Add<Countdown>(T("C").gameObject, c => c.timer = u.timerT.GetComponent<Timer>()).transform;
				u.buttonFinishT = Add<ButtonFinish>(T("N").gameObject).transform;
			});
			g.buttonFinishT.position = new Vector3(.75f, .75f, 0); // outside Continue's rect
			g.buttonFinishT.localScale = new Vector3(.1f, .1f, 1);
			Add<Continue>(T("K", g.menuPause).gameObject);
			// The time-out menu, win label, countdown and Continue start hidden.
			foreach (Transform t in new[] { g.menuTimeIsOut, g.labelYouWinT, g.countdown, g.menuPause.GetChild(0) })
				t.gameObject.SetActive(false);
			Add<Paused>(Obj("Paused"));
			Add<FinishTrigger>(Obj("Finish", null, typeof(Collider)), f => f.checkpoint = new bool[2]);
			for (int i = 0; i < 2; i++)
				Add<CheckpointTrigger>(Obj("CP" + i, null, typeof(Collider)), c => c.id = i);
		});
		g.SetTimer(time);
		g.StartCountdown();
		return g;
	}

	/// <summary>
	/// The CC collider enters each named trigger in the order given.
	/// </summary>
	static void Cross(params string[] names)
	{
		foreach (string n in names)
			Engine.Trigger("Enter", GameObject.Find("CC"), GameObject.Find(n));
	}

	static string Text(Transform t) => t.GetComponent<GUIText>().text;
	static bool On(Component c) => c.gameObject.activeSelf;
	static bool Frozen() => Time.timeScale < 1e-6f;
	static T F<T>() where T : Object => Object.FindObjectOfType<T>();

	[Fact]
	public void CountdownStartsTheTimerAndReleasesTheCar()
	{
		var g = Race(10);
		var rb = F<Rigidbody>();
		string seen = "";
		// A text is recorded only when it changes, so the countdown must show 4,3,2,1,GO !!!
		// within 240 steps. Until GO, the car stays held and the timer reads 10.00.
		for (int i = 0; i < 240; i++)
		{
			Engine.Step();
			string s = Text(g.countdown);
			if (!seen.EndsWith(s + ","))
				seen += s + ",";
			if (s != "GO !!!")
				Assert.True(rb.isKinematic && Text(g.timerT) == "Time: 10.00");
		}
		Assert.Equal("4,3,2,1,GO !!!,", seen);
		Assert.False(rb.isKinematic);
		Engine.Run(2);
		// Two seconds after release the 10 s timer shows a time starting with 7, and the countdown
		// is hidden.
		Assert.StartsWith("Time: 7.", Text(g.timerT));
		Assert.False(On(g.countdown));
		// The mission text is the prefix, a count starting at 0, and the suffix. Empty parts give
		// an empty line.
		g.SetMissionString("Checkpoints", "of 2");
		Assert.Equal("Checkpoints 0 of 2", Text(g.missionStatus));
		g.UpdateMissionStatus("1");
		Assert.Equal("Checkpoints 1 of 2", Text(g.missionStatus));
		g.SetMissionString("", "");
		Assert.Equal("", Text(g.missionStatus));
	}

	[Fact]
	public void FinishAfterEveryCheckpointInOrderWins()
	{
		var g = Race(60);
		Engine.Run(4);
		// CP1 crossed before CP0 does not count, so this finish does not win. Crossing CP1 again
		// after CP0 makes the next finish a win.
		Cross("CP1", "CP0", "Finish");
		Assert.False(On(g.labelYouWinT));
		Cross("CP1", "Finish");
		Assert.True(On(g.labelYouWinT) && g.buttonFinishT.GetComponent<GUIText>().enabled);
		Assert.Equal("Next Level", Text(g.buttonFinishT));
		string time = Text(g.timerT);
		// The timer holds after the win. About 5 s later the win labels are hidden and play runs,
		// and a new 30 s race shows a time starting with 2 after 6 s.
		Engine.Run(4.5f);
		Assert.Equal(time, Text(g.timerT));
		Engine.Run(0.6f);
		Assert.False(On(g.labelYouWinT) || On(g.timerT) || On(g.missionStatus) || Frozen());
		g.SetTimer(30);
		g.StartCountdown();
		Engine.Run(6);
		Assert.StartsWith("Time: 2", Text(g.timerT));
	}

	[Fact]
	public void TimeOutStopsPlayAndALateFinishOffersRestartWithPause()
	{
		var g = Race(1);
		Engine.Run(5);
		// The 1 s race runs out after the countdown. The timer reads Time is out, the menu shows,
		// the pedals hide, audio pauses and time freezes.
		Assert.Equal("Time is out ", Text(g.timerT));
		Assert.True(On(g.menuTimeIsOut) && AudioListener.pause && !On(g.pedals) && Frozen());
		g.HideMissionTimeIsOut();
		// A finish after time-out offers Restart Level. About 1 s later play freezes again with
		// Continue showing.
		Cross("CP0", "CP1", "Finish");
		Assert.Equal("Restart Level", Text(g.buttonFinishT));
		Engine.Run(0.9f);
		Assert.False(Frozen());
		Engine.Run(0.2f);
		Assert.True(Frozen() && On(g.menuPause.GetChild(0)));
		// (1440, 810) lies at 0.75 of the 1920 by 1080 screen in each direction, where the finish
		// button sits. The tap loads preview with play resumed, and preview moves on to level1
		// after about 1 s.
		Engine.Touch(new Vector2(1440, 810));
		Engine.Step();
		Assert.Equal("preview", Application.loadedLevelName);
		Assert.False(Frozen() || AudioListener.pause);
		Engine.Run(1.1f);
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void PauseTogglesAndContinueResumes()
	{
		var g = Race(60);
		GameObject.Find("Paused").GetComponent<Paused>().SetPause();
		Transform cont = g.menuPause.GetChild(0);
		Assert.True(On(cont) && AudioListener.pause && !On(g.pedals) && Frozen());
		Engine.Step();
		// The touch at (10, 10), away from the finish button, reaches Continue, resumes play and
		// shows the pedals.
		Engine.Touch(new Vector2(10, 10));
		Engine.Step();
		Assert.False(On(cont) || AudioListener.pause || Frozen());
		Assert.True(On(g.pedals));
	}

	static GarageController Garage()
	{
		// In the g scene, MAIN holds the garage GUI, with its money label and hidden video and
		// wait dialogs, plus PlayerMoney. Each of the two cars gets one body part, four colours
		// and a daily bonus for colour 3, and car 1 is locked at a price of 500.
		Engine.Register("g", () =>
		{
			var main = Obj("MAIN");
			main.tag = "MAIN";
			Transform ui = Obj("UI").transform;
			Add<GarageGUIController>(main, g =>
			{
				g.money = Label("Money", ui).gameObject;
				foreach (GameObject o in new[] { g.dialogShowVideo = Obj("Video", ui), g.dialogTimeRemain = Obj("Wait", ui) })
					o.SetActive(false);
			});
			Add<PlayerMoney>(main);
			var cars = new Transform[2];
			for (int n = 0; n < 2; n++)
			{
				GameObject car = Obj("Car" + n);
				cars[n] = car.transform;
				Transform part = Obj("Body", cars[n], typeof(MeshRenderer)).transform;
				Add<ColorSetting>(car, c =>
				{
					c.carNum = n;
					c.btnOpacity = .5f;
					c.colorableParts = new[] { part };
					c.carColorEntity = new ColorSetting.CarColorClass[4];
					// Colour i has red channel i and material "m" + i. Its state is max(0, i − 1),
					// which gives 0, 0, 1, 2, and only colours 2 and 3 carry a lock object.
					for (int i = 0; i < 4; i++)
						c.carColorEntity[i] = new ColorSetting.CarColorClass { carColors = new Color(i, 0, 1), carMaterials = new Material { name = "m" + i },
							colorBtns = Add<Image>(Obj("Btn", ui)).transform, colorState = (ColorState)System.Math.Max(0, i - 1), color_lock = i > 1 ? Obj("Lock", ui) : null };
				});
				Add<DailyBonus>(car, d => { d.carNum = n; d.colorNum = 3; d.timer = Label("T", ui); d.timer2 = Label("T2", ui); });
				Add<CarLocked>(car, l => { l.carLocked = n > 0; l.carPrice = 500; });
			}
			Add<GarageController>(main, g => g.cars = cars);
		});
		Engine.Load("g");
		Engine.Step();
		return F<GarageController>();
	}

	// "m" + i + i: material and colour of colour i
	static string Paint(ColorSetting c)
	{
		Material m = c.colorableParts[0].GetComponent<Renderer>().sharedMaterial;
		return m.name + m.GetColor("_CarColor").r;
	}
	static bool Lock(ColorSetting c, int i) => c.carColorEntity[i].color_lock.activeSelf;

	[Fact]
	public void ColoursPaintTheSavedOneAndSaveAnOpenChoice()
	{
		// The saved colour 1 paints m11. Button 3 shows (3, 0, 1) at btnOpacity 0.5, and picking
		// the open colour 0 paints it and saves it.
		PlayerPrefs.SetInt("CarColor0", 1);
		Garage();
		var c = F<ColorSetting>();
		Assert.Equal("m11", Paint(c));
		Assert.Equal(new Color(3, 0, 1, .5f), c.carColorEntity[3].colorBtns.GetComponent<Image>().color);
		Assert.True(Lock(c, 2) && Lock(c, 3));
		c.SetColor(0);
		Assert.Equal("m00", Paint(c));
		Assert.Equal(0, PlayerPrefs.GetInt("CarColor0", 9));
	}

	[Fact]
	public void LockedColoursOpenTheirDialogsUntilRewarded()
	{
		Garage();
		var g = F<GarageGUIController>();
		var c = F<ColorSetting>();
		// Colour 3 opens the wait dialog and colour 2 the video dialog, and neither paints nor
		// saves. OpenedRewardColor then unlocks colour 2 across reloads while colour 3 stays
		// locked.
		c.SetColor(3);
		Assert.True(g.dialogTimeRemain.activeSelf);
		c.SetColor(2);
		Assert.True(g.dialogShowVideo.activeSelf);
		Assert.Equal("m00", Paint(c));
		Assert.False(PlayerPrefs.HasKey("CarColor0"));
		c.OpenedRewardColor();
		Assert.False(Lock(c, 2));
		Garage();
		c = F<ColorSetting>();
		Assert.True(!Lock(c, 2) && Lock(c, 3));
		c.SetColor(2);
		Assert.Equal("m22", Paint(c));
		Assert.Equal(2, PlayerPrefs.GetInt("CarColor0"));
		Assert.False(F<GarageGUIController>().dialogShowVideo.activeSelf);
	}

	[Fact]
	public void DailyBonusCountsDownADayThenOpensTheColour()
	{
		Garage();
		var d = F<DailyBonus>();
		// The first garage start stores a time a day ahead under LastPlayTime_0_3 and shows
		// 23:59:xx on both labels.
		Assert.StartsWith("23:59:", d.timer.text);
		Assert.Equal(d.timer.text, d.timer2.text);
		Assert.True(System.DateTime.Parse(PlayerPrefs.GetString("LastPlayTime_0_3")) > System.DateTime.Now.AddHours(23.9));
		// With that time moved to one second in the past, the next load opens colour 3 and sets
		// ColorState_0_3 to 0. The load after that shows no timer.
		PlayerPrefs.SetString("LastPlayTime_0_3", System.DateTime.Now.AddSeconds(-1).ToString());
		Garage();
		var c = F<ColorSetting>();
		Assert.Equal(0, PlayerPrefs.GetInt("ColorState_0_3", 9));
		Assert.False(Lock(c, 3));
		c.SetColor(3);
		Assert.Equal("m33", Paint(c));
		Garage();
		Assert.Equal("", F<DailyBonus>().timer.text);
	}

	[Fact]
	public void GarageShowsCarsAndBuysTheShownLockedOne()
	{
		var gc = Garage();
		var m = F<PlayerMoney>();
		// With 400 money, showing the locked car 1 does not select it, and buying at 500 fails. At
		// 600 the purchase leaves 100, selects car 1, starts its bonus timer and still holds after
		// a reload.
		m.AddMoney(400, false);
		gc.ChooseCar(1);
		Assert.True(!On(gc.cars[0]) && On(gc.cars[1]));
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedCarIndex", 9));
		Engine.Step();
		Text t = gc.cars[1].GetComponent<DailyBonus>().timer;
		Assert.Equal("", t.text);
		gc.BuyCar();
		Assert.True(m.GetMoney() == 400 && !PlayerPrefs.HasKey("Car1Open"));
		m.AddMoney(200, false);
		gc.BuyCar();
		Assert.Equal(100, m.GetMoney());
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCarIndex"));
		Engine.Step();
		Assert.StartsWith("23:59:", t.text);
		gc = Garage();
		Assert.True(On(gc.cars[1]) && !gc.cars[1].GetComponent<CarLocked>().carLocked);
	}
}
