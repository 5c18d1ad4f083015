// The start: does the Unity engine's part for the game in src/. It builds the build's three scenes in
// code, takes the player's input and contacts as commands, one a line, and runs frames.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Click actions by button name. Only BuildMenu fills it, and it clears it first, so the
	/// entries stay while the level runs.
	/// </summary>
	static readonly Dictionary<string, Action> buttons = new();

	/// <summary>
	/// Runs one command per line until input ends or a Quit click sets Application.quitAsked. The
	/// flag is checked before each read, so the command that asks to quit is the last one run.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Application.quitAsked && (line = Console.ReadLine()) != null)
		{
			Console.Write(Do(line));
		}
	}

	// The main menu, with no key held.
	public static void Start()
	{
		// Array order is the build index: 0 MainMenu, 1 Level, 2 EndScreen. Load(0) clears every
		// object and runs BuildMenu.
		Engine.scenes = new (string, Action)[] { ("MainMenu", BuildMenu), ("Level", BuildLevel), ("EndScreen", BuildEnd) };
		Input.Reset();
		Engine.Load(0);
	}

	/// <summary>
	/// Only "click" and "frames" run frames; the other commands change state for the next frame.
	/// Only "show" and unknown commands return text. An empty line falls to default, while a
	/// missing argument or an unknown button name throws.
	/// </summary>
	public static string Do(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault())
		{
			case "click":
				buttons[w[1]]();
				// This frame lets a scene load asked for by the click take effect, since loads
				// happen at the end of a frame.
				Engine.Frame();
				break;
			case "press":
			case "release":
				Input.SetKey(w[1], w[0] == "press");
				break;
			case "axis":
				// The words between the command and the value form the axis name: "axis Mouse X
				// 18" sets "Mouse X" to 18.
				Input.SetAxis(string.Join(" ", w[1..^1]), F(w[^1]));
				break;
			case "mouse":
				Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
				break;
			case "button":
				Input.SetKey("mouse0", w[1] == "down");
				break;
			case "touch":
			case "leave":
				string message = w[0] == "touch" ? "OnCollisionEnter" : "OnCollisionExit";
				GameObject a = Find(w[1]), b = Find(w[2]);
				// Each side gets the message with a Collision that names the other.
				a.SendMessage(message, new Collision(b));
				b.SendMessage(message, new Collision(a));
				break;
			case "put":
				Find(w[1]).transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
				break;
			case "frames":
				// Each frame is 0.02 s, so "frames 50" is one second. A count of zero or less runs
				// no frames.
				for (int i = int.Parse(w[1]); i > 0; i--)
				{
					Engine.Frame();
				}
				break;
			case "show":
				return Show();
			default:
				return "unknown command: " + line + "\n";
		}
		return "";
	}

	/// <summary>
	/// Searches in creation order and skips hidden objects, so a hidden coin or bullet is not
	/// found. No match throws.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.First(o => o.activeSelf && o.name == name);

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static string Show()
	{
		string s = "scene " + Engine.activeScene + ", cursor " + Cursor.lockState + "\n";
		foreach (var o in Engine.objects.Where(o => o.activeSelf))
		{
			s += o.name + " [" + o.tag + "] at " + o.transform.position + " facing " + o.transform.forward;
			s += o.GetComponent<Rigidbody>() is Rigidbody r ? " velocity " + r.velocity : "";
			s += o.GetComponent<Text>() is Text t ? " text \"" + t.text + "\"" : "";
			s += o.GetComponent<Camera>() is Camera c ? " camera " + (c.enabled ? "on" : "off") : "";
			s += o.GetComponent<Renderer>() is Renderer m ? " colour " + m.material?.color : "";
			s += o.transform.parent != null ? " parent " + o.transform.parent.gameObject.name : "";
			s += "\n";
		}
		return s;
	}

	static void BuildMenu()
	{
		buttons.Clear();
		var play = new GameObject("Play").AddComponent<LoadSceneOnClick>();
		buttons["Play"] = () => play.LoadByIndex(1);
		buttons["Quit"] = new GameObject("Quit").AddComponent<QuitOnClick>().Quit;
	}

	static void BuildLevel()
	{
		var start = Place("Start", "Checkpoint", 0, 24, 100);
		Paint(start);
		Paint(Place("Checkpoint", "Checkpoint", 20, 24, 100));
		Place("Ground", "Platform", 0, 23, 100);
		Place("Lift", "MovingPlatform", 10, 24, 100);
		Place("Coin", "Coin", 5, 25, 100);

		var player = Place("Player", "Player", 0, 25, 100);
		player.AddComponent<Rigidbody>();
		player.AddComponent<CapsuleCollider>();
		var gun = player.AddComponent<GunController>();
		gun.bullet = Prefab("PBullet");
		gun.bulletSpeed = 20;
		gun.rateOfFire = 0.25f;
		gun.firePoint = player.transform;
		var controller = player.AddComponent<PlayerController>();
		controller.moveSpeed = 5;
		controller.jumpStrength = 8;
		controller.gun = gun;
		controller.respawnPoint = start.transform;
		controller.livesTxt = Label("Lives");
		controller.timerText = Label("Timer");
		controller.sideScroll = Place("SideCamera", "MainCamera", 0, 26, 90).AddComponent<Camera>();
		var top = Place("TopCamera", "Untagged", 0, 40, 100);
		// Looking down, with the top of the screen towards +x.
		top.transform.eulerAngles = new Vector3(90, 90, 0);
		controller.topDown = top.AddComponent<Camera>();
		var first = Place("FirstCamera", "Untagged", 0, 25.5f, 100);
		// The parent setter keeps the world position, so the camera stays half a unit above the
		// player and then follows its moves and turns.
		first.transform.parent = player.transform;
		controller.firstPerson = first.AddComponent<Camera>();
		// A 90 degree yaw turns forward from +z to +x, and it turns the already parented camera
		// too.
		player.transform.eulerAngles = new Vector3(0, 90, 0);

		var enemy = Place("Enemy", "Enemy", 15, 25, 100);
		enemy.AddComponent<BoxCollider>();
		var blaster = enemy.AddComponent<EnemyFire>();
		blaster.bullet = Prefab("EnemyShot");
		blaster.bulletSpeed = 10;
		blaster.rateOfFire = 1;
		blaster.firePoint = enemy.transform;
		enemy.AddComponent<EnemyAI>().blaster = blaster;

		var goal = Place("Goal", "Ending", 30, 25, 100);
		goal.AddComponent<MeshRenderer>();
		goal.AddComponent<GoalScript>().goalShade = new[] { new Material { color = new Color(1, 1, 0) }, new Material { color = Color.blue } };
		// Two units up and twelve back from the player at (0, 25, 100).
		Place("Main Camera", "Untagged", 0, 27, 88).AddComponent<FollowPlayer>().player = player;
		var score = Label("Score");
		score.gameObject.AddComponent<ScoreManager>();
	}

	static void BuildEnd()
	{
		var screen = new GameObject("EndScreen").AddComponent<EndScreen>();
		screen.messTxt = Label("Message");
		screen.timeTxt = Label("Time");
		screen.scorTxt = Label("Score");
		screen.lifeTxt = Label("Lives");
		screen.leaveTxt = Label("Leave");
	}

	static GameObject Place(string name, string tag, float x, float y, float z)
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static void Paint(GameObject o) => o.AddComponent<MeshRenderer>().material = new Material { color = new Color(1, 0, 0) };

	static Text Label(string name) => new GameObject(name).AddComponent<Text>();

	// A prefab is not in the scene: only its copies are.
	static BulletController Prefab(string tag)
	{
		var o = new GameObject(tag) { tag = tag };
		// The constructor has already added the object to the scene, so it is removed here. It
		// then gets no frames, and Find and Count never see it, while the "(Clone)" copies made by
		// Instantiate are in the scene.
		Engine.objects.Remove(o);
		return o.AddComponent<BulletController>();
	}
}
