/*
 * Exercises the level1 animals (Enemy2) together with the player's states around them. The tests
 * cover wandering and fleeing, collection on foot for money, score and leaderboard, respawn,
 * damage, attacks on the player, pause, and getting in and out of the car. Each test must call
 * Load first: it loads the level and caches the GameController, its GUIController2 and every
 * Enemy2 in g, u and a, which the helpers and assertions read.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HuntTests : Host
{
	GameController g;
	GUIController2 u;
	Enemy2[] a;

	void Load()
	{
		Engine.Load("level1");
		g = Object.FindObjectOfType<GameController>();
		u = g.GetComponent<GUIController2>();
		a = Object.FindObjectsOfType<Enemy2>();
	}

	static string Clip(Enemy2 e) { return e.GetComponent<Animation>().playingClip; }
	static bool Kin(Enemy2 e) { return e.GetComponent<Rigidbody>().isKinematic; }
	static Vector3 P(Enemy2 e) { return e.transform.position; }

	[Fact]
	public void AnimalsStartOnSpawnPointsWanderIdleAndPanicWhileVisible()
	{
		Load();
		a[0].anims = new[] { "idle1" };
		a[1].anims = new[] { "walk" };
		Scenes.Add<RenderOptimizer>(a[1].gameObject, r => r.enemy = a[1]);
		Engine.Step();
		HashSet<Transform> used = new HashSet<Transform>();
		foreach (Enemy2 e in a)
			foreach (Transform p in Object.FindObjectOfType<SpawnPoints>().transform)
				if (Vector3.Distance(p.position, P(e)) < 1)
					used.Add(p);
		// Each spawn point within 1 unit of some animal is counted once, so four distinct points
		// must be occupied after the first step.
		Assert.Equal(4, used.Count);
		Vector3 start = P(a[1]);
		// a[0], which idles, stays non-kinematic through 4.5 s and is kinematic by 5.5 s. a[1]
		// keeps walking and has moved more than 5 units.
		Engine.Run(4.5f);
		Assert.False(Kin(a[0]));
		Engine.Run(1);
		Assert.True(Kin(a[0]));
		Assert.Equal("walk", Clip(a[1]));
		Assert.True(Vector3.Distance(start, P(a[1])) > 5);
		// While RenderOptimizer sees a[1] as invisible, the animal does not move. It moves again
		// once it is visible.
		Engine.Visible(a[1].gameObject, false);
		start = P(a[1]);
		Engine.Run(1);
		Assert.Equal(start, P(a[1]));
		Engine.Visible(a[1].gameObject, true);
		Engine.Run(1);
		Assert.NotEqual(start, P(a[1]));
		// The car at 21 units leaves a[0] idle, and at 19 units makes it run and turn
		// non-kinematic, so its alarm distance lies between the two. The distant a[1] keeps
		// walking.
		g.playerCar.transform.position = P(a[0]) + Vector3.right * 21;
		Engine.Run(0.3f);
		Assert.Equal("idle1", Clip(a[0]));
		g.playerCar.transform.position = P(a[0]) + Vector3.right * 19;
		Engine.Run(0.3f);
		Assert.Equal("run", Clip(a[0]));
		Assert.False(Kin(a[0]));
		Assert.Equal("walk", Clip(a[1]));
	}

	[Fact]
	public void PlayerOnFootCollectsAnimalForMoneyScoreLeaderboardAndItRespawnsFar()
	{
		Engine.Load("splash");
		Load();
		Engine.Step();
		// Social2 is initialised here, which lets the score of 20 reach the leaderboard. The third
		// test skips this step and sees no scores.
		Social2.Instance.Init();
		g.EnterExitCar();
		Engine.Step();
		Enemy2 lion = a[3];
		float r = lion.body.radius;
		// The FPS player touching the lion's Damage child collects it: the lion vanishes and pays
		// 100 money and 20 score, counted in animalEntity[1].
		Engine.Trigger("Enter", g.playerFPS, lion.GetComponentInChildren<Damage>().gameObject);
		Assert.False(lion.gameObject.activeSelf);
		Assert.Equal("Money: 100", u.money.GetComponent<Text>().text);
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.Equal("+100", u.messagesGUI.GetComponentInChildren<Text>().text);
		Stats.AnimalClass s = g.GetComponent<Stats>().animalEntity[1];
		Assert.Equal("1", s.animalKillCountTxt.text);
		Assert.Equal("20", s.animalScoreSumTxt.text);
		Assert.Equal("Score: 20", u.score.text);
		Assert.Equal(20, PlayGamesPlatform.Instance.Scores["YOUR_LEADERBOARD_ID"]);
		Engine.Trigger("Enter", g.playerFPS, g.playerCar.GetComponentInChildren<CarEntrance>().gameObject);
		g.EnterExitCar();
		g.playerCar.transform.position = new Vector3(100, 0, 100);
		// After the player is back in the car and the car is moved to (100, 0, 100), the lion
		// stays gone for 10 s. It then returns at (850, 0, 300) with its collider radius
		// unchanged.
		Engine.Run(9.9f);
		Assert.False(lion.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.True(lion.gameObject.activeSelf);
		Assert.True(Vector3.Distance(new Vector3(850, 0, 300), P(lion)) < 1);
		Assert.Equal(r, lion.body.radius);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void OnlyThePlayerOnFootCollectsAndNoScoreLeavesWithoutSignIn()
	{
		Engine.Load("splash");
		Load();
		Engine.Step();
		GameObject hit = a[0].GetComponentInChildren<Damage>().gameObject;
		// The car touching the same trigger leaves a[0] in place. Only the player on foot collects
		// it, for a score of 10.
		Engine.Trigger("Enter", g.playerCar, hit);
		Assert.True(a[0].gameObject.activeSelf);
		g.EnterExitCar();
		Engine.Trigger("Enter", g.playerFPS, hit);
		Assert.Equal("Score: 10", u.score.text);
		Assert.Empty(PlayGamesPlatform.Instance.Scores);
	}

	[Fact]
	public void ApplyDamageKillsOnceAndShootScaresOnlyTheLiving()
	{
		Load();
		Engine.Step();
		Enemy2 d = a[0];
		float r = d.body.radius;
		// One 60-point hit does not kill. After three hits in all, the death clip plays, the body
		// becomes a trigger and the saved kill count is 1.
		d.ApplyDamage(60, Vector3.zero);
		Assert.NotEqual("death", Clip(d));
		Assert.False(d.body.isTrigger);
		d.ApplyDamage(60, Vector3.zero);
		d.ApplyDamage(60, Vector3.zero);
		Assert.Equal("death", Clip(d));
		Assert.True(d.body.isTrigger);
		Assert.Equal(1, PlayerPrefs.GetInt(Utilities.animalKilledField));
		// Shoot leaves the dead animal on its death clip and makes the living a[1] run.
		d.SendMessage("Shoot");
		a[1].SendMessage("Shoot");
		Engine.Run(1);
		Assert.Equal("death", Clip(d));
		Assert.Equal("run", Clip(a[1]));
		// After GetAnimal and 10.1 s, the animal is active and solid again with its original
		// radius.
		d.GetAnimal();
		Engine.Run(10.1f);
		Assert.True(d.gameObject.activeSelf && !d.body.isTrigger);
		Assert.Equal(r, d.body.radius);
	}

	[Fact]
	public void LionFleesTheCarButAttacksThePlayerOnFootUntilGameOver()
	{
		Load();
		Engine.Step();
		Enemy2 lion = a[3];
		lion.transform.position = g.playerCar.transform.position + Vector3.right * 2;
		Engine.Run(0.5f);
		Assert.Equal("run", Clip(lion));
		Assert.Equal(100, g.health);
		Assert.False(u.damagedGui.activeSelf);
		g.EnterExitCar();
		Transform f = g.playerFPS.transform;
		f.position += Vector3.forward * 50;
		// With the player on foot 50 ahead of the car and the lion 10 to the side, the lion runs
		// from the car no longer. Within 3 s it attacks, the damage overlay shows, and health
		// falls below 100 but stays above 0. Twelve more seconds bring health to 0, game over,
		// frozen time and paused audio.
		lion.transform.position = f.position + Vector3.right * 10;
		Engine.Run(3);
		Assert.Equal("attack", Clip(lion));
		Assert.True(u.damagedGui.activeSelf);
		Assert.InRange(g.health, 1, 99);
		Assert.False(u.gameOverGui.activeSelf);
		Engine.Run(12);
		Assert.Equal(0, g.health);
		Assert.True(u.gameOverGui.activeSelf);
		Assert.True(Time.timeScale < 0.01f && AudioListener.pause);
	}

	[Fact]
	public void PauseGameGoesThroughTheLevelGuiAndBack()
	{
		Load();
		Engine.Step();
		// The first PauseGame hides these five controls and the second shows them again.
		GameObject[] shown = { u.pedalsGUI, u.changeCamBtn, u.btnPause, u.buttonsGUI, u.messagesGUI };
		g.PauseGame();
		Assert.True(u.pauseGUI.activeSelf);
		Assert.All(shown, o => Assert.False(o.activeSelf));
		Assert.True(Time.timeScale < 0.01f && AudioListener.pause);
		g.PauseGame();
		Assert.False(u.pauseGUI.activeSelf);
		Assert.All(shown, o => Assert.True(o.activeSelf));
		Assert.True(Time.timeScale == 1 && !AudioListener.pause);
	}

	[Fact]
	public void ResumeOnFootKeepsCarControlsHiddenAndExpiredTrialKeepsPlayStopped()
	{
		// A saved kill count of 99 starts the level with the trial expired, so resuming must not
		// restart time. Because the player is on foot, the car pedals and camera button stay
		// hidden.
		PlayerPrefs.SetInt(Utilities.animalKilledField, 99);
		Load();
		Engine.Step();
		g.EnterExitCar();
		g.PauseGame();
		g.PauseGame();
		Assert.False(u.pauseGUI.activeSelf);
		Assert.True(u.btnPause.activeSelf);
		Assert.False(u.pedalsGUI.activeSelf || u.changeCamBtn.activeSelf);
		Assert.True(Time.timeScale < 0.01f && AudioListener.pause);
	}

	[Fact]
	public void GettingOutAndInSwapsControlsAndFlipShowsReset()
	{
		Load();
		Engine.Step();
		Transform car = g.playerCar.transform;
		GameObject fps = g.playerFPS, door = car.GetComponentInChildren<CarEntrance>().gameObject,
			body = car.GetComponentInChildren<Perevorot>().gameObject, ground = Scenes.Obj("Ground");
		ground.tag = "Terrain";
		Scenes.Add<Collider>(ground);
		g.EnterExitCar();
		Engine.Step();
		Assert.True(fps.activeSelf);
		// Getting out puts the FPS player 3 units to the car's right and hides the car controls
		// and the enter/exit button.
		Assert.Equal(car.position + car.right * 3, fps.transform.position);
		Assert.False(u.pedalsGUI.activeSelf || u.changeCamBtn.activeSelf || u.enterExitBtn.activeSelf);
		g.EnterExitCar();
		Assert.True(fps.activeSelf);
		// Away from the door, the second EnterExitCar left the player out. The car body touching
		// Terrain while the player is on foot offers no reset.
		Engine.Trigger("Enter", body, ground);
		Assert.False(u.resetCarBtn.activeSelf);
		Engine.Trigger("Exit", body, ground);
		Engine.Trigger("Enter", fps, door);
		Engine.Step();
		Assert.True(u.enterExitBtn.activeSelf);
		g.EnterExitCar();
		Assert.False(fps.activeSelf);
		Assert.True(u.pedalsGUI.activeSelf && u.changeCamBtn.activeSelf && u.enterExitBtn.activeSelf);
		// With the player in the car, body contact with Terrain swaps the enter/exit button for
		// the reset button, and leaving the ground swaps them back.
		Engine.Trigger("Enter", body, ground);
		Assert.False(u.enterExitBtn.activeSelf);
		Assert.True(u.resetCarBtn.activeSelf);
		Engine.Trigger("Exit", body, ground);
		Assert.True(u.enterExitBtn.activeSelf);
		Assert.False(u.resetCarBtn.activeSelf);
	}
}
