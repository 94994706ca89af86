/*
 * Drives menu buttons, the preview scene and GUI layout scripts through simulated touches, keys
 * and time. Btn builds one button of the given Button1 type as a GUIText at the screen centre with
 * font size 40. Tap sends a touch and steps once, and Col places a collider on the x axis for the
 * ray test.
 */
using UnityEngine;
using Xunit;

public class UiTests : Host
{
	/// <summary>
	/// The centre of the 1920 by 1080 screen that the other assertions assume.
	/// </summary>
	static readonly Vector2 In = new Vector2(960, 540);

	static T Btn<T>() where T : Button1
	{
		T b = null;
		Engine.Build(() =>
		{
			GameObject go = Scenes.Obj("Btn");
			go.transform.position = new Vector3(0.5f, 0.5f, 0);
			go.transform.localScale = new Vector3(0.2f, 0.1f, 1);
			Scenes.Add<GUIText>(go, t => t.fontSize = 40);
			b = Scenes.Add<T>(go);
		});
		Engine.Step();
		return b;
	}

	static void Tap(Vector2 p, TouchPhase phase = TouchPhase.Began) { Engine.Touch(p, phase); Engine.Step(); }

	static void Col(float x, bool trigger = false)
	{
		Scenes.Add<Collider>(Scenes.Obj("C"), c => c.isTrigger = trigger).transform.position = new Vector3(x, 0, 0);
	}

	[Fact]
	public void PreviewLoadsStoredLevelAfterAdWaitAndStoresLastBack()
	{
		// With playerLevel 1 the preview waits about 1 s, resets playerLevel to 0 and then loads
		// level2. A stored 5 also ends in level2.
		PlayerPrefs.SetInt("playerLevel", 1);
		Engine.Load("preview");
		Engine.Run(0.9f);
		Assert.Equal("preview", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("playerLevel"));
		Engine.Run(0.2f);
		Assert.Equal("level2", Application.loadedLevelName);
		PlayerPrefs.SetInt("playerLevel", 5);
		Engine.Load("preview");
		Engine.Run(1.1f);
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("playerLevel"));
	}

	[Fact]
	public void PreviewWaitAdsCancelsLoadsNowOrLater()
	{
		Engine.Load("preview");
		Engine.Step();
		// WaitAds(false) loads level1 on the next step, WaitAds(true) holds the load, and
		// WaitAds(0.5f) loads after half a second.
		Object.FindObjectOfType<PreviewSceneController>().WaitAds(false);
		Engine.Step();
		Assert.Equal("level1", Application.loadedLevelName);
		Engine.Load("preview");
		Engine.Step();
		PreviewSceneController p = Object.FindObjectOfType<PreviewSceneController>();
		p.WaitAds(true);
		Engine.Run(2);
		Assert.Equal("preview", Application.loadedLevelName);
		p.WaitAds(0.5f);
		Engine.Run(0.4f);
		Assert.Equal("preview", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void ButtonReactsToFirstBeganTouchInsideThenWaitsClickDelay()
	{
		GoGooglePlay b = Btn<GoGooglePlay>();
		GUIText t = b.GetComponent<GUIText>();
		// The first touch of the frame is outside the button, so the touch at In after it gets no
		// reaction, and neither does the Moved touch that follows.
		Engine.Touch(new Vector2(100, 100));
		Tap(In);
		Tap(In, TouchPhase.Moved);
		Assert.Equal(40, t.fontSize);
		// A single began touch shrinks the font to 38, tints it red, plays the sound and warns
		// that the link is missing.
		Tap(In);
		Assert.Equal(38, t.fontSize);
		Assert.True(t.color.r > 0 && t.color.g == 0 && t.color.b == 0);
		Assert.True(b.GetComponent<AudioSource>().isPlaying);
		Assert.Contains("Warning: Google Play Link is not define", Engine.Logs);
		Assert.Empty(Engine.OpenedUrls);
		b.googlePlayLink = "market://game";
		Engine.Run(0.2f);
		// A tap within the click delay is ignored. By 0.6 s the size and colour are restored, and
		// the next tap opens the link.
		Tap(In);
		Assert.Empty(Engine.OpenedUrls);
		Engine.Run(0.4f);
		Assert.Equal(40, t.fontSize);
		Assert.Equal(Color.white, t.color);
		Tap(In);
		Assert.Equal(new[] { "market://game" }, Engine.OpenedUrls);
	}

	[Fact]
	public void LoadLevelUnpausesAndLoadsOrWarnsWhenEmpty()
	{
		LoadLevel b = Btn<LoadLevel>();
		Time.timeScale = 1e-9f;
		AudioListener.pause = true;
		// Even with no level name, the tap restores time and audio and only logs a warning. After
		// the delay, a tap with level2 set loads that level and sets timeScale back to 1.
		Tap(In);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Contains("Warning: Level Scene not setup", Engine.Logs);
		Assert.Equal("", Application.loadedLevelName);
		b.levelName = "level2";
		Engine.Run(0.6f);
		Time.timeScale = 1e-9f;
		Tap(In);
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ButtonFinishLoadsPreview()
	{
		Btn<ButtonFinish>();
		Tap(In);
		Assert.Equal("preview", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeLoadsLevelName()
	{
		Engine.Build(() => Scenes.Add<ExitByEscBtn>(Scenes.Obj("Esc")));
		Engine.Step();
		Assert.Equal("", Application.loadedLevelName);
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Assert.Equal("ads", Application.loadedLevelName);
	}

	[Fact]
	public void GuiLayoutResizesScalesAndHides()
	{
		GUIText text = null, hint = null;
		GUITexture tex = null;
		Engine.Build(() =>
		{
			text = Scenes.Add<GUIText>(Scenes.Obj("Title"), t => t.fontSize = 24);
			Scenes.Add<GUITextResize>(text.gameObject);
			tex = Scenes.Add<GUITexture>(Scenes.Obj("Logo"), t => t.texture = new Texture2D(200, 100) { name = "logo" });
			Scenes.Add<GUIAspectRatioScale>(tex.gameObject, s => s.sizePercent = 10);
			hint = Scenes.Add<GUIText>(Scenes.Obj("Hint"));
			Scenes.Add<ButtonHide>(hint.gameObject, h => h.hideTime = 1);
		});
		// The font grows from 24 to 54 as soon as the scene is built, and the hint stays hidden
		// for its 1 s hideTime.
		Assert.Equal(54, text.fontSize);
		Assert.False(hint.enabled);
		Engine.Run(0.9f);
		// 10 percent of the width gives x 0.1. For y, the 200 by 100 texture halves that, and the
		// screen ratio 1920/1080 stretches it.
		Assert.Equal(new Vector3(0.1f, 0.05f * 1920 / 1080, 1), tex.transform.localScale);
		Assert.False(hint.enabled);
		Engine.Run(0.2f);
		Assert.True(hint.enabled);
	}

	[Fact]
	public void AspectScaleByHeightAndWithoutNamedTexture()
	{
		Transform h = null, none = null;
		Engine.Build(() =>
		{
			h = Scenes.Add<GUITexture>(Scenes.Obj("H"), t => t.texture = new Texture2D(200, 100) { name = "h" }).transform;
			Scenes.Add<GUIAspectRatioScale>(h.gameObject, s => { s.sizeBy = GUIAspectRatioScale.SizeBy.Height; s.sizePercent = 10; });
			none = Scenes.Add<GUITexture>(Scenes.Obj("N"), t => t.texture = new Texture2D(200, 100)).transform;
			Scenes.Add<GUIAspectRatioScale>(none.gameObject, s => s.sizePercent = 50);
		});
		Engine.Step();
		// Sized by height, y is 0.1 and x is twice that, narrowed by 1080/1920. The texture
		// without a name gets x 0.1 instead of the 0.5 its sizePercent asks for, and y 0.1 ×
		// 1920/1080.
		Assert.Equal(new Vector3(0.2f * 1080 / 1920, 0.1f, 1), h.localScale);
		Assert.Equal(new Vector3(0.1f, 0.1f * 1920 / 1080, 1), none.localScale);
	}

	[Fact]
	public void RayGivesNearestSolidHitToTheLeftOrZero()
	{
		TestRay ray = null;
		Engine.Build(() =>
		{
			ray = Scenes.Add<TestRay>(Scenes.Obj("Ray"));
			Col(-3, true);
			Col(-9);
			Col(-6);
			Col(4);
		});
		Engine.Step();
		// With no rotation the nearest solid collider is the one at −6, hit at −5.5; the trigger
		// at −3 is passed over and the one at −9 lies beyond. Turned 180 degrees, the ray hits the
		// collider at 4 at 3.5. With distance 5 the hit at 5.5 is out of reach, so zero comes
		// back.
		Assert.Equal(new Vector3(-5.5f, 0, 0), ray.DoRayCast());
		ray.transform.rotation = Quaternion.Euler(0, 180, 0);
		Assert.Equal(new Vector3(3.5f, 0, 0), ray.DoRayCast());
		ray.transform.rotation = Quaternion.identity;
		ray.distance = 5;
		Assert.Equal(Vector3.zero, ray.DoRayCast());
	}

	[Fact]
	public void GoldCountEnableShowsEveryChildAgain()
	{
		CheckPoints cp = null;
		GameObject[] gold = new GameObject[2];
		Engine.Build(() =>
		{
			cp = Scenes.Add<CheckPoints>(Scenes.Obj("Gold"));
			for (int i = 0; i < 2; i++)
			{
				gold[i] = Scenes.Obj("G", cp.transform, typeof(MeshRenderer));
				gold[i].tag = "Stuff";
			}
		});
		// One gold child is inactive and the other has its renderer off. After GoldFind, disabling
		// and re-enabling the parent brings both back.
		gold[0].SetActive(false);
		gold[1].GetComponent<MeshRenderer>().enabled = false;
		cp.GoldFind();
		cp.gameObject.SetActive(false);
		cp.gameObject.SetActive(true);
		Assert.True(gold[0].activeSelf);
		Assert.True(gold[1].GetComponent<MeshRenderer>().enabled);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}
}
