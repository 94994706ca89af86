// The game's start on the engine stand-in: the splash, then "preview", then the first hunting
// level, where a player drives, gets out and picks up an animal. PlayerPrefs are saved at the end,
// so the next start goes on from there.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Engine.Reset(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Scenes.Register();
		Engine.Load("splash");
		for (int i = 0; i < 3000 && Application.loadedLevelName != "level1"; i++)
			Engine.Step();
		Console.WriteLine("Scene: " + Application.loadedLevelName);
		Engine.Run(1);

		GameObject main = GameObject.FindGameObjectWithTag("MAIN");
		GameController game = main.GetComponent<GameController>();
		GUIController2 gui = main.GetComponent<GUIController2>();
		Transform car = game.playerCar.transform;
		for (int i = 0; i < 60; i++)
		{
			car.GetComponent<Rigidbody>().velocity = car.forward * 15;
			car.position += car.forward * 0.25f;
			Engine.Step();
		}
		Console.WriteLine("Drove the car to " + car.position);

		game.EnterExitCar();
		Engine.Step();
		Enemy2 animal = UnityEngine.Object.FindObjectOfType<Enemy2>();
		game.playerFPS.transform.position = animal.transform.position;
		Engine.Trigger("Enter", game.playerFPS, animal.GetComponentInChildren<Damage>().gameObject);
		Engine.Step();
		foreach (Transform message in gui.messagesGUI.transform)
			Console.WriteLine("Message: " + message.GetComponent<Text>().text);
		Engine.Run(2);

		Console.WriteLine(gui.money.GetComponent<Text>().text);
		Console.WriteLine(gui.score.text);
		Engine.Quit();
	}
}
