/*
 * Checks values the game keeps in PlayerPrefs next to an MD5 verify string: the trial that stops
 * play after too many kills, paid unlocking, money, prize packs, checkpoint rewards and the
 * Social2 leaderboard. Put writes a value with its hash, or with a given hash that does not match.
 * Start reloads level1 from the saved prefs, and Check ties the trial panel to a frozen timeScale.
 */
using CompleteProject;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MoneyTests : Host
{
	/// <summary>
	/// Without a hash argument the verify entry is the MD5 of the value's decimal text, e.g. of "3"
	/// for 3, which the game accepts.
	/// </summary>
	static void Put(string key, string verify, int v, string hash = null)
	{
		PlayerPrefs.SetInt(key, v);
		PlayerPrefs.SetString(verify, hash ?? Utilities.Md5Sum(v + ""));
	}

	static void Check(bool expired)
	{
		Assert.Equal(expired, Object.FindObjectOfType<Trial>().trialGui.activeSelf);
		Assert.Equal(expired, Time.timeScale < 1e-6f);
	}

	// A new start of the level with the saved PlayerPrefs.
	static void Start(bool expired)
	{
		// An expired start leaves time near zero, so without this reset a frozen timeScale from an
		// earlier start would be read as this start's result.
		Time.timeScale = 1;
		Engine.Load("level1");
		Engine.Step();
		Check(expired);
	}

	[Fact]
	public void TrialExpiresAfterMoreThanKillKillsAlsoAtNextStart()
	{
		Start(false);
		Trial t = Object.FindObjectOfType<Trial>();
		// Ten kills keep the trial going. The eleventh expires it, and the expiry holds at the
		// next start.
		for (int i = 0; i < 10; i++)
			t.KillAnimal();
		Check(false);
		t.KillAnimal();
		Check(true);
		Start(true);
	}

	[Fact]
	public void TamperedKillCountExpiresTheTrial()
	{
		Put(Utilities.animalKilledField, Utilities.animalKilledVerifyField, 3);
		Start(false);
		// The same count of 3 with a verify string that is not its MD5 expires the trial.
		Put(Utilities.animalKilledField, Utilities.animalKilledVerifyField, 3, "x");
		Start(true);
	}

	[Fact]
	public void OnlyAPaidPurchaseGivesTheFullVersion()
	{
		Put(Utilities.animalKilledField, Utilities.animalKilledVerifyField, 11);
		Start(true);
		Purchaser p = Object.FindObjectOfType<Purchaser>();
		// The first purchase fails and saves nothing. PayNextPurchase lets the second succeed,
		// which lifts the trial at once and on later starts.
		p.BuyNonConsumable();
		Assert.Contains(Engine.Logs, l => l.Contains("OnPurchaseFailed"));
		Assert.False(PlayerPrefs.HasKey(Utilities.fullVersionField));
		Check(true);
		UnityPurchasing.Store.PayNextPurchase();
		p.BuyNonConsumable();
		Check(false);
		p.RestorePurchases();
		Assert.Contains("Log: RestorePurchases FAIL. Not supported on this platform. Current = Android", Engine.Logs);
		Start(false);
	}

	[Fact]
	public void PlayerMoneyShowsMoneyAndAddMoneySavesFlashesAndRings()
	{
		// Starting from 500, AddMoney(50, true) gives 550, stores the MD5 of "550", flashes the
		// text red at half alpha and plays a sound. After a second add at 0.5 s, the colour is
		// back to its original within 1.1 s.
		Put("money", Utilities.moneyVerifyField, 500);
		Engine.Load("level1");
		Engine.Step();
		Text txt = GameObject.Find("Money").GetComponent<Text>();
		Color c = txt.color;
		Assert.Equal("Money: 500", txt.text);
		PlayerMoney m = Object.FindObjectOfType<PlayerMoney>();
		m.AddMoney(50, true);
		Assert.Equal("Money: 550", txt.text);
		Assert.Equal(Utilities.Md5Sum("550"), PlayerPrefs.GetString(Utilities.moneyVerifyField));
		Assert.Equal(550, PlayerPrefs.GetInt("money"));
		Assert.Equal(new Color(1, 0, 0, 0.5f), txt.color);
		Assert.True(m.GetComponent<AudioSource>().isPlaying);
		Engine.Run(0.5f);
		m.AddMoney(50, true);
		Engine.Run(1.1f);
		Assert.Equal(c, txt.color);
	}

	[Fact]
	public void TamperedMoneyIsResetToZero()
	{
		Put("money", Utilities.moneyVerifyField, 500, "x");
		Engine.Load("level1");
		Engine.Step();
		Assert.Equal("Money: 0", GameObject.Find("Money").GetComponent<Text>().text);
		// The default of -1 shows that the key was written back as 0 rather than left missing.
		Assert.Equal(0, PlayerPrefs.GetInt("money", -1));
	}

	static PrizeMoney Prize()
	{
		Engine.Load("level1");
		PrizeMoney p = null;
		Engine.Build(() =>
		{
			GameObject go = Scenes.Obj("Prize");
			System.Func<Transform> pack = () => Scenes.Obj("Pack", go.transform, typeof(MeshRenderer)).transform;
			// One prize of 300 money with two packs, each with its own MeshRenderer.
			p = Scenes.Add<PrizeMoney>(go, z => { z.prizeAmount = 300; z.money = Object.FindObjectOfType<PlayerMoney>(); z.pack = new[] { pack(), pack() }; });
		});
		Engine.Step();
		return p;
	}

	[Fact]
	public void PrizeMoneyPaysACollectedPackHiddenAtNextStart()
	{
		PrizeMoney p = Prize();
		// A pack whose renderer is disabled counts as collected. GoldFind pays 300, and after a
		// reload that pack is inactive while the other stays.
		p.pack[1].GetComponent<MeshRenderer>().enabled = false;
		p.GoldFind();
		Assert.Equal(300, p.money.GetMoney());
		p = Prize();
		Assert.True(p.pack[0].gameObject.activeSelf);
		Assert.False(p.pack[1].gameObject.activeSelf);
	}

	[Fact]
	public void CheckCubesPayTheLadderComeBackForLapTwoThenLevelUp()
	{
		Engine.Load("level1");
		Transform cps = null;
		Engine.Build(() =>
		{
			cps = Scenes.Add<Checkpoints2>(Scenes.Obj("Checkpoints")).transform;
			for (int i = 0; i < 2; i++)
				Scenes.Obj("Cube", cps, typeof(MeshRenderer), typeof(Collider), typeof(CheckCube));
		});
		Engine.Step();
		GameObject car = GameObject.FindGameObjectWithTag("Player"), a = cps.GetChild(0).gameObject, b = cps.GetChild(1).gameObject;
		PlayerMoney m = Object.FindObjectOfType<PlayerMoney>();
		// A collider that is not the Player car leaves the cube in place.
		Engine.Trigger("Enter", a, Scenes.Obj("Rock", null, typeof(Collider)));
		Assert.True(a.activeSelf);
		// The first lap pays 100 and then 200 more. About 2.6 s later both cubes are back, and the
		// second lap brings the total to 1050. One step later playerLevel is 1 and preview is
		// loaded.
		Engine.Trigger("Enter", a, car);
		Assert.False(a.activeSelf);
		Assert.Equal(100, m.GetMoney());
		Engine.Trigger("Enter", b, car);
		Assert.Equal(300, m.GetMoney());
		Engine.Run(2.4f);
		Assert.False(a.activeSelf);
		Engine.Run(0.2f);
		Assert.True(a.activeSelf && b.activeSelf && a.GetComponent<MeshRenderer>().enabled);
		Engine.Trigger("Enter", a, car);
		Engine.Trigger("Enter", b, car);
		Assert.Equal(1050, m.GetMoney());
		Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("playerLevel"));
		Assert.Equal("preview", Application.loadedLevelName);
	}

	[Fact]
	public void Social2StaysOneAndReportsOnlyWhenSignedIn()
	{
		Engine.Load("splash");
		Social2 s = Social2.Instance;
		// Loading splash again keeps the single Social2 instance.
		Engine.Load("splash");
		Assert.Same(s, Social2.Instance);
		Assert.Single(Object.FindObjectsOfType<Social2>());
		// Reports made before sign-in are dropped, and ShowLeaderboard signs in. Of 42 and 20,
		// only 42 is kept. After SignOut, a score of 99 and progress are dropped again, and
		// ShowAchievements signs in.
		PlayGamesPlatform g = PlayGamesPlatform.Instance;
		s.ReportScore(5);
		Assert.Empty(g.Scores);
		s.ShowLeaderboard();
		Assert.True(Social.localUser.authenticated);
		s.ReportScore(42);
		s.ReportProgress(1);
		s.ReportScore(20);
		Assert.Equal(42, Assert.Single(g.Scores).Value);
		Assert.Single(g.Progress);
		s.SignOut();
		Assert.False(Social.localUser.authenticated);
		g.Progress.Clear();
		s.ReportScore(99);
		s.ReportProgress(1);
		Assert.Equal(42, g.Scores["YOUR_LEADERBOARD_ID"]);
		Assert.Empty(g.Progress);
		s.ShowAchievements();
		Assert.True(Social.localUser.authenticated);
	}
}
