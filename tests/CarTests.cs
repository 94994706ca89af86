/*
 * Drives the car scene's parts through the test Engine. Each test loads level1 or builds objects,
 * moves time on with Step or Run, then checks the resulting transforms, materials, colours and
 * texts. Ctl finds the scene's GameController, and the tests reach the player car and its UI
 * components from it. Several tests end by checking that Engine.Logs holds no line starting with
 * Error.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarTests : Host
{
	/// <summary>
	/// Each call looks the controller up again, so it returns the one in whichever scene Engine
	/// loaded last.
	/// </summary>
	static GameController Ctl() { return Object.FindObjectOfType<GameController>(); }

	[Fact]
	public void LevelPutsTheSavedCarOnTheStartPoint()
	{
		// Car index 1 is saved before the load, so the level must activate the second entry of
		// carList and disable the first.
		PlayerPrefs.SetInt("SelectedCarIndex", 1);
		Engine.Load("level1");
		Transform[] cars = Object.FindObjectOfType<GameCarList>().carList;
		Assert.False(cars[0].gameObject.activeSelf);
		Assert.True(cars[1].gameObject.activeSelf);
		Assert.Equal(new Vector3(500, 0, 500), cars[1].position);
		Assert.Same(cars[1].gameObject, Ctl().playerCar);
		Assert.Same(cars[1], Object.FindObjectOfType<AutoCam>().Target);
		// The car is pitched 20 degrees and turned 90 degrees. After one 0.02 s step the arrow
		// must sit 20 units above the car's (500, 0, 500) and keep only the 90 degree yaw,
		// dropping the pitch.
		cars[1].rotation = Quaternion.Euler(20, 90, 0);
		Engine.Step(0.02f);
		Transform arrow = Object.FindObjectOfType<CarArrow>().transform;
		Assert.Equal(new Vector3(500, 20, 500), arrow.position);
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), arrow.rotation) < 0.1f);
	}

	[Fact]
	public void CarButtonsBlinkSignalsAndSwitchLights()
	{
		Engine.Load("level1");
		GameObject car = Ctl().playerCar;
		AudioSource engine = car.AddComponent<AudioSource>();
		CarLights l = car.AddComponent<CarLights>();
		// Every public field of CarLights is filled. GameObject fields get a new object with a
		// Renderer, GameObject[] fields a one-element array, Image fields a new Image and Material
		// fields a new Material. Any other field is written back with its current value.
		foreach (var f in typeof(CarLights).GetFields())
			f.SetValue(l, f.FieldType == typeof(GameObject) ? Scenes.Obj(f.Name, null, typeof(Renderer))
				: f.FieldType == typeof(GameObject[]) ? new[] { Scenes.Obj(f.Name) }
				: f.FieldType == typeof(Image) ? Scenes.Obj(f.Name, null, typeof(Image)).GetComponent<Image>()
				: f.FieldType == typeof(Material) ? new Material() : f.GetValue(l));
		l.delay = 1;
		l.horn = new AudioClip();
		l.alphaBtnOn = 1;
		l.leftLightColor = l.rightLightColor = l.emergencyLightColor = l.frontLightColor = Color.red;
		Engine.Step();
		CarButtons b = Ctl().GetComponent<CarButtons>();
		// A blinker counts as lit when its sprite object is active, its button image is red and
		// its light's renderer uses lightOnMaterialPovorot. Left and right pass different pairs of
		// sprite and light objects.
		System.Func<GameObject, GameObject, Image, bool> lit = (s, g, i) => s.activeSelf && i.color == Color.red
			&& g.GetComponent<Renderer>().sharedMaterial == l.lightOnMaterialPovorot;
		System.Func<bool> left = () => lit(l.backLeftLightSprite, l.frontLeftLight, l.btnLeftLight);
		System.Func<bool> right = () => lit(l.frontRightLightSprite, l.backRightLight, l.btnRightLight);
		// Times add up from the press: off at 0.3 s with a clear white button, on at 0.7 s, and
		// off again at 1.3 s.
		b.OnBtnOnLeftLight();
		Engine.Run(0.3f, 0.1f);
		Assert.False(left());
		Assert.Equal(new Color(1, 1, 1, 0), l.btnLeftLight.color);
		Engine.Run(0.4f, 0.1f);
		Assert.True(left());
		Engine.Run(0.6f, 0.1f);
		Assert.False(left());
		// Pressing right cancels the left blinker, and pressing right again turns the right one
		// off.
		b.OnBtnOnRightLight();
		Engine.Run(0.7f, 0.1f);
		Assert.True(right());
		Assert.False(left());
		b.OnBtnOnRightLight();
		Engine.Run(0.7f, 0.1f);
		Assert.False(right());
		b.OnBtnEmergencyLight();
		Engine.Run(0.7f, 0.1f);
		Assert.True(left() && right());
		Assert.Equal(Color.red, l.btnEmergencyLight.color);
		// Pressing left while the emergency lights run leaves only the left side blinking and
		// takes the red colour off the emergency button.
		b.OnBtnOnLeftLight();
		Engine.Run(0.7f, 0.1f);
		Assert.True(left());
		Assert.False(right());
		Assert.NotEqual(Color.red, l.btnEmergencyLight.color);
		b.OnBtnFrontLight();
		Assert.Same(l.lightOnMaterial, l.frontLight.GetComponent<Renderer>().sharedMaterial);
		Assert.True(l.spotlight1.activeSelf && l.spotlight2.activeSelf);
		Assert.Equal(Color.red, l.btnFrontLight.color);
		b.OnBtnFrontLight();
		Assert.Same(l.lightOffMaterial, l.frontLight.GetComponent<Renderer>().sharedMaterial);
		Assert.False(l.spotlight1.activeSelf || l.spotlight2.activeSelf);
		// The horn clip must play on some AudioSource while the engine source added above stays
		// silent.
		b.OnBtnHorn();
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip == l.horn);
		Assert.False(engine.isPlaying);
		// Reversing without braking turns on the rear light and its first sprite and leaves the
		// stop light off.
		l.RearMove(true);
		l.StopMove(false);
		Assert.Same(l.lightOnMaterial, l.rearLight.GetComponent<Renderer>().sharedMaterial);
		Assert.True(l.rearLightSprite[0].activeSelf);
		Assert.Same(l.lightOffMaterial, l.stopLight.GetComponent<Renderer>().sharedMaterial);
		Assert.False(l.stopLightSprite[0].activeSelf);
		Assert.DoesNotContain(Engine.Logs, s => s.StartsWith("Error"));
	}

	[Fact]
	public void GaugesTurnFromSpeedAndRpm()
	{
		Engine.Load("level1");
		// With velocity (3, 7, 4) the expected speed of 18 equals 5 × 3.6, where 5 is the length
		// of the x and z parts alone. The full length would give about 31.
		Ctl().playerCar.GetComponent<Rigidbody>().velocity = new Vector3(3, 7, 4);
		Speedometr sp = Scenes.Add<Speedometr>(Scenes.Obj("Speed", null, typeof(SpriteRenderer)));
		Tachometr ta = Scenes.Add<Tachometr>(Scenes.Obj("Rpm", null, typeof(SpriteRenderer)));
		ta.SendMessage("SetCurrentRpm", 6000f);
		Engine.Run(0.05f);
		Assert.Equal(18, sp.currentSpeed, 3);
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 57.6f), sp.transform.localRotation) < 0.1f);
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, -112.5f), ta.transform.localRotation) < 0.1f);
	}

	[Fact]
	public void FollowersTrackTheirTargets()
	{
		SmoothFollowCSharp sf = null;
		CamFixTo fix = null;
		GPSArrow gps = null;
		FollowMusic music = null;
		DriverCamera dc = null;
		GameObject mesh = null;
		Transform t = Scenes.Obj("Target").transform;
		t.position = new Vector3(1, 2, 3);
		t.rotation = Quaternion.Euler(0, 90, 0);
		Engine.Build(() =>
		{
			sf = Scenes.Add<SmoothFollowCSharp>(Scenes.Obj("Cam"), c => c.target = t);
			fix = Scenes.Add<CamFixTo>(Scenes.Obj("Fix"), c => c.target = t);
			gps = Scenes.Add<GPSArrow>(Scenes.Obj("Gps"), c => c.player = t);
			gps.transform.rotation = Quaternion.Euler(90, 0, 0);
			music = Scenes.Add<FollowMusic>(Scenes.Obj("Music"), c => c.target = t);
			mesh = Scenes.Obj("Body");
			dc = Scenes.Add<DriverCamera>(Scenes.Obj("Driver"), c => c.meshes = new[] { mesh.transform, null });
		});
		// DriverCamera hides the listed mesh as soon as it is built, copes with the null entry,
		// and shows the mesh again when disabled.
		Assert.False(mesh.activeSelf);
		Engine.Run(5);
		// (-9, 7, 3) is 10 units behind the target along the +x direction it faces after its 90
		// degree yaw, and 5 units above it.
		Assert.True(Vector3.Distance(new Vector3(-9, 7, 3), sf.transform.position) < 0.01f);
		Assert.Equal(t.position, fix.transform.position);
		Assert.Equal(t.rotation, fix.transform.rotation);
		// The GPS arrow sits 70 above the target, keeps its own 90 degree tilt and takes the
		// target's 90 degree yaw.
		Assert.Equal(new Vector3(1, 72, 3), gps.transform.position);
		Assert.True(Quaternion.Angle(Quaternion.Euler(90, 90, 0), gps.transform.rotation) < 0.1f);
		Assert.Equal(t.position, music.transform.position);
		Assert.Equal(Quaternion.identity, music.transform.rotation);
		dc.enabled = false;
		Assert.True(mesh.activeSelf);
		Assert.DoesNotContain(Engine.Logs, s => s.StartsWith("Error"));
	}

	[Fact]
	public void RewardFloatsAMessageAndFlashesTheMoney()
	{
		Engine.Load("level1");
		Engine.Step();
		GUIController2 ui = Ctl().GetComponent<GUIController2>();
		Text money = ui.money.GetComponent<Text>();
		// A reward of 50 shows Money: 50, so money starts at 0 here. The money text flashes red at
		// half alpha.
		Ctl().PlayerReward(50);
		Text msg = ui.messagesGUI.transform.GetChild(0).GetComponent<Text>();
		Assert.Equal("+50", msg.text);
		Assert.Equal("Money: 50", money.text);
		Assert.Equal(new Color(1, 0, 0, 0.5f), money.color);
		Engine.Run(0.9f);
		// By 0.9 s the message has risen to y 90 and faded to alpha 0.1. The money stays red until
		// some point between 0.9 and 1.1 s.
		Assert.Equal(90, msg.transform.localPosition.y, 0);
		Assert.Equal(0.1f, msg.color.a, 2);
		Assert.Equal(new Color(1, 0, 0, 0.5f), money.color);
		Engine.Run(0.2f);
		Assert.Equal(Color.white, money.color);
		// Unity's Object-to-bool conversion is true until the message is destroyed, which must
		// happen within the next second.
		Assert.True(msg);
		Engine.Run(1);
		Assert.False(msg);
		Assert.Equal(0, ui.messagesGUI.transform.childCount);
	}

	[Fact]
	public void DamagePartsDeformTheCarMeshes()
	{
		GameObject car = Scenes.Obj("Car", null, typeof(DamageParts), typeof(CarDamage));
		MeshFilter mf = Scenes.Obj("Door", car.transform, typeof(MeshFilter)).GetComponent<MeshFilter>();
		mf.mesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(2, 0, 0) } };
		DamageParts dp = car.GetComponent<DamageParts>();
		CarDamage cd = car.GetComponent<CarDamage>();
		dp.deformMeshesList = new List<MeshFilter>();
		dp.AddDamagePart(mf);
		dp.SetDamageParts();
		Assert.Equal(new[] { mf }, cd.DeformMeshes);
		// The first vertex moves from (0, 0, 0) to (0.1, 0, 0). SetNoDamageParts then empties
		// DeformMeshes but does not undo that change.
		Assert.Equal(new Vector3(0.1f, 0, 0), mf.mesh.vertices[0]);
		dp.SetNoDamageParts();
		Assert.Empty(cd.DeformMeshes);
		Assert.Equal(new Vector3(0.1f, 0, 0), mf.mesh.vertices[0]);
		Assert.DoesNotContain(Engine.Logs, s => s.StartsWith("Error"));
	}
}
