// The start: plays the engine's part for the game's scripts. PlayScene builds the play scene from the
// game's classes, as the scene file would; Main runs it frame by frame through the stand-in engine,
// with time and input read from standard input, one command a line, and prints a status line after
// each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the built objects and those that Status reads; Build clears and refills them, so a second
/// Build starts over.
/// </summary>
public static class PlayScene {
	static readonly List<GameObject> built = new List<GameObject>();
	static UILabel playTime, wakeTime, bestTime;
	static UIProgressBar timeBar;
	static Transform foodSpawner, fishSpawner;

	/// <summary>
	/// Builds the play scene in an empty engine, with the save file in dataFolder. Objects are built
	/// inactive and activated once their fields are set, as Unity loads a scene.
	/// </summary>
	public static void Build(string dataFolder){
		Engine.Reset();
		built.Clear();
		Application.dataPath = Application.persistentDataPath = dataFolder;

		// Prefabs are not made through Make, so they stay out of the activation loop. Resources
		// holds each one under "Prefabs/" and its name, which must match the names given to
		// FoodSpawner below.
		Prefab("Banana", 40).AddComponent<Food>().type = Food.FoodType.Banana;
		Prefab("Cake", 40).AddComponent<Food>().type = Food.FoodType.Cake;
		Prefab("Splash", 0);
		GameObject fish = Prefab("Fish", 30);
		fish.AddComponent<Rigidbody>();

		Camera main = Make("Main Camera", null).AddComponent<Camera>();
		main.gameObject.tag = "MainCamera";
		main.transform.position = new Vector3(320, 240, -10);
		Camera start = Make("StartCamera", null).AddComponent<Camera>();
		start.transform.position = new Vector3(320, 480, -300);

		GameObject stickman = Make("Stickman", null, 320, 300);
		Player player = stickman.AddComponent<Player>();
		stickman.AddComponent<Animator>();
		Make("AI", stickman.transform).AddComponent<RAIN.Core.AIRig>();
		Make("Head", stickman.transform, 0, 60, 40).AddComponent<Head>();
		Make("Bip01 L Hand", stickman.transform, -40, 20, 10).AddComponent<AudioSource>().clip = Clip("slap");
		Make("Mast", null, 380, 300, 10).AddComponent<AudioSource>().clip = Clip("strike");

		player.camera = main;
		player.StartCamera = start;
		player.StartBtn = Make("StartBtn", null, 320, 40);
		player.InGamePanel = Make("InGamePanel", null);
		playTime = Make("PlayTime", player.InGamePanel.transform).AddComponent<UILabel>();
		playTime.gameObject.AddComponent<PlayTime>();
		timeBar = Make("TimeBar", player.InGamePanel.transform).AddComponent<UIProgressBar>();
		timeBar.gameObject.AddComponent<TimeProgress>();
		player.helper = Make("Helper", null);
		player.sleepPanel = Make("SleepPanel", null).AddComponent<UIPanel>();
		player.sleepPanel.alpha = 0;
		player.messageLabel = Make("Message", null).AddComponent<UILabel>();
		player.messageLabel.gameObject.AddComponent<TweenAlpha>().enabled = false;
		player.complete = Make("Complete", null);
		player.complete.AddComponent<Animation>().AddClip("complete");
		CompletePanel panel = player.complete.AddComponent<CompletePanel>();
		wakeTime = panel.wakeTime = Make("WakeTime", player.complete.transform).AddComponent<UILabel>();
		bestTime = panel.bestTime = Make("BestTime", player.complete.transform).AddComponent<UILabel>();
		player.waterSound = Clip("water");

		ClickInput clickInput = Make("ClickInput", null).AddComponent<ClickInput>();
		clickInput.eatSound = Clip("eat");
		clickInput.crySound = Clip("cry");
		foodSpawner = Make("FoodSpawner", null, 100, 100).transform;
		foodSpawner.gameObject.AddComponent<FoodSpawner>().FoodPrefabName = new string[] { "Prefabs/Banana", "Prefabs/Cake" };
		FishSpawner fishes = Make("FishSpawner", null, 300, 100).AddComponent<FishSpawner>();
		fishes.fishs = new GameObject[] { fish };
		fishes.force = Vector3.up;
		fishSpawner = fishes.transform;
		Make("KillerWhale", null, 500, 100, 80).AddComponent<Shark>();
		Make("TouchLine", null, 100, 300, 10);
		Make("EndLine", null, 100, 400, 10);
		Make("waterland", null, 300, 400, 10);
		Make("FacebookManager", null).AddComponent<FacebookManager>();
		Make("GPGSManager", null).AddComponent<GPGSManager>();

		// InGamePanel, helper and complete stay inactive. Their children are still set active, so
		// they follow once a parent is activated. Status watches complete.activeSelf.
		foreach(GameObject go in built){
			if(go != player.InGamePanel && go != player.helper && go != player.complete) go.SetActive(true);
		}
	}

	/// <summary>
	/// Objects start inactive so that no OnEnable runs before Build has set their fields. The
	/// parent is set before localPosition, so x and y are offsets from it: Head at (0, 60) under
	/// Stickman at (320, 300) sits at (320, 360). A size above zero adds a size by size by 1
	/// collider.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float size = 0){
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		if(size > 0) go.AddComponent<Collider>().size = new Vector3(size, size, 1);
		built.Add(go);
		return go;
	}

	static GameObject Prefab(string name, float size){
		GameObject go = new GameObject(name);
		if(size > 0) go.AddComponent<Collider>().size = new Vector3(size, size, 1);
		Resources.Add("Prefabs/" + name, go);
		return go;
	}

	static AudioClip Clip(string name){
		return new AudioClip { name = name };
	}

	static string Children(Transform t){
		return string.Join(" ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name));
	}

	public static string Status(){
		Player p = Player.instance;
		string line = string.Format(CultureInfo.InvariantCulture, "HP {0:0.0} | sleep {1:0.00} | time {2} | bar {3:0.00} | message {4} | food [{5}] | fish [{6}]",
			p.hpPoint, p.CurrentSleepTime, playTime.text, timeBar.value, p.messageLabel.text, Children(foodSpawner), Children(fishSpawner));
		if(p.complete.activeSelf) line += " | complete: wake " + wakeTime.text + ", best " + bestTime.text;
		return line;
	}
}

public static class Program {
	const float FrameTime = 1f / 30;

	public static void Main(string[] args){
		// The first argument names the data folder. Otherwise the program's own folder is used,
		// without a trailing slash.
		PlayScene.Build(args.Length > 0 ? args[0] : AppContext.BaseDirectory.TrimEnd('/'));
		// One frame runs before the first status line, so the scene has been through a frame
		// before any command is read.
		Engine.Frame(FrameTime);
		Console.WriteLine(PlayScene.Status());
		string line;
		while((line = Console.ReadLine()) != null){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) continue;
			try {
				Run(words);
			} catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("cannot read: " + line);
			}
			Console.WriteLine(PlayScene.Status());
		}
	}

	static void Run(string[] words){
		switch(words[0]){
			case "wait":
				// Seconds are rounded to whole frames at 30 a second: "wait 1" runs 30 frames,
				// "wait 0.01" runs none, and a negative wait runs none.
				for(int i = (int)Math.Round(Number(words[1]) / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
				return;
			case "mouse":
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				return;
			case "send":
				GameObject target = GameObject.Find(words[1]);
				// Words from the fourth on make one argument, so an object name may hold spaces.
				// With no such words, the message is sent with null.
				string arg = string.Join(" ", words.Skip(3));
				object value = arg.Length > 0 ? Argument(words[2], arg) : null;
				// An argument that is neither a number nor an active object with a Collider is
				// refused rather than sent as null.
				if(target == null || (arg.Length > 0 && value == null)){
					Console.WriteLine("no such object: " + (target == null ? words[1] : arg));
					return;
				}
				target.SendMessage(words[2], value);
				return;
		}
		Console.WriteLine("unknown command: " + words[0]);
	}

	static float Number(string word){
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A number, or the named object: OnCollisionEnter gets a Collision with it, anything else its
	/// Collider.
	/// </summary>
	static object Argument(string message, string arg){
		float number;
		// A number is tried first, so an object whose name reads as a number cannot be passed.
		if(float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return number;
		GameObject other = GameObject.Find(arg);
		Collider collider = other == null ? null : other.GetComponent<Collider>();
		if(collider == null) return null;
		return message == "OnCollisionEnter" ? new Collision(collider) : (object)collider;
	}
}
