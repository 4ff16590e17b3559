using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start. It does the host's part: builds both levels from the game's scripts as their scenes
/// would, runs frames, turns typed lines into taps, keys and waits, and prints the screen as text.
/// </summary>
public static class Program {

	const int buttonLayer = 5;

	public static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		Console.WriteLine(Show());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine(Run(line));
		}
	}

	/// <summary>Registers the levels as the Android player and loads level 0.</summary>
	public static void Start () {
		Application.platform = RuntimePlatform.Android;
		Engine.levels = new List<KeyValuePair<string, Action>> { new("StartMenu", StartMenu), new("ActiveGame", ActiveGame) };
		Application.LoadLevel(0);
		Engine.Frame();
	}

	static void StartMenu () {
		MainCamera().AddComponent<TouchInput>().tochInputMask = 1 << buttonLayer;
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<MenuController>().scoreText = menu.AddComponent<GUIText>();
		Button("StartButton", 4, 0, null);
	}

	static void ActiveGame () {
		GameTouchInput touchInput = MainCamera().AddComponent<GameTouchInput>();
		touchInput.tochInputMask = 1 << buttonLayer;
		GameObject score = new GameObject("Score");
		ActiveGameController game = score.AddComponent<ActiveGameController>();
		game.scoreText = score.AddComponent<GUIText>();

		Make("Background", 4, 0, "background_1", 6, 10).AddComponent<RadnBackground>().skins = Sprites("background_1", "background_2");
		GameObject scenery = Make("Scenery", 4, -4.5f, "cloud", 2, 2);
		scenery.AddComponent<Rigidbody>();
		scenery.AddComponent<VerticalMover>().speed = 1;

		GameObject pencil = Make("Pencil", 4, 7, "pencil_1", 0.4f, 2);
		pencil.tag = "Pencil";
		pencil.AddComponent<Rigidbody>();
		pencil.AddComponent<BoxCollider>().size = new Vector3(0.4f, 1, 2);
		PencilMoverController mover = pencil.AddComponent<PencilMoverController>();
		mover.speed = 3;
		mover.maxSpeedModif = 2;
		mover.minWaitTime = 1;
		mover.maxWaitTime = 2;
		mover.skins = Sprites("pencil_1", "pencil_2", "pencil_3");
		mover.actGameController = game;

		GameObject frontHand = Hand("FrontHand", "hand_");
		BoxCollider trigger = frontHand.AddComponent<BoxCollider>();
		trigger.isTrigger = true;
		trigger.size = new Vector3(2, 1, 1);
		frontHand.AddComponent<HandCollider>().activeGameController = game;
		touchInput.frontHandController = frontHand;
		touchInput.backHandController = Hand("BackHand", "back_hand_");

		Button("PauseButton", 1.5f, 4.5f, game);
		GameObject overlay = Make("Overlay", 4, 0, "overlay", 5, 4);
		overlay.AddComponent<HideAndDisable>();
		GameObject text = new GameObject("GameOverText");
		text.tag = "GameOverText";
		text.transform.parent = overlay.transform;
		game.gameOverText = text.AddComponent<GUIText>();
		Button("GoRepButton", 3, -1, game).transform.parent = overlay.transform;
		Button("BackButton", 5, -1, game).transform.parent = overlay.transform;
	}

	/// <summary>Looks down -y, so screen up is world +z; x 4, where pencils fall, is the middle.</summary>
	static GameObject MainCamera () {
		GameObject camera = new GameObject("MainCamera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(4, 10, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		camera.AddComponent<Camera>();
		return camera;
	}

	/// <summary>A sprite lying in the x-z plane; width and height are its size on x and z.</summary>
	static GameObject Make (string name, float x, float z, string sprite, float width, float height) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		o.transform.rotation = Quaternion.Euler(90, 0, 0);
		SpriteRenderer renderer = o.AddComponent<SpriteRenderer>();
		renderer.sprite = new Sprite { name = sprite };
		renderer.bounds.size = new Vector3(width, 0, height);
		return o;
	}

	static Sprite[] Sprites (params string[] names) {
		return names.Select(name => new Sprite { name = name }).ToArray();
	}

	/// <summary>Closes through frame 3 and ends open again.</summary>
	static GameObject Hand (string name, string frame) {
		GameObject hand = Make(name, 4, -3, frame + 1, 2, 1);
		HandAnimate animate = hand.AddComponent<HandAnimate>();
		animate.sprites = Sprites(frame + 2, frame + 3, frame + 2, frame + 1);
		animate.timeBtwnFrames = 0.1f;
		return hand;
	}

	/// <summary>Tagged with its name, on the layer the touch mask names.</summary>
	static GameObject Button (string name, float x, float z, ActiveGameController game) {
		GameObject button = Make(name, x, z, name, 1.5f, 0.75f);
		button.tag = name;
		button.layer = buttonLayer;
		button.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 0.75f);
		button.AddComponent<ButtonsController>().activeGameComtroller = game;
		return button;
	}

	/// <summary>tap X Y, key NAME or wait S; answers with the screen, or with the commands.</summary>
	public static string Run (string line) {
		string[] words = line.Split(' ');
		if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y)) {
			foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended }) {
				Input.touches.Add(new Touch { position = new Vector3(x, y, 0), phase = phase });
				Engine.Frame();
			}
		} else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key)) {
			Input.keys.Add(key);
			Engine.Frame();
		} else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds)) {
			for (int i = 0; i < Math.Round(seconds * 60); i++) {
				Engine.Frame();
			}
		} else {
			return "Commands: tap X Y (a screen pixel, 480 x 800, origin bottom left), key NAME (R, Escape), wait S (seconds)";
		}
		return Show();
	}

	/// <summary>The level, each enabled text, and each enabled sprite with the pixel to tap it.</summary>
	public static string Show () {
		Camera camera = Camera.main;
		float pixelsPerUnit = Screen.height / (2 * camera.orthographicSize);
		string screen = "[" + Application.loadedLevelName + "]";
		foreach (GameObject o in Engine.objects) {
			GUIText text = o.GetComponent<GUIText>();
			SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
			if (text != null && text.enabled) {
				screen += "\n" + o.name + ": " + text.text;
			}
			if (renderer != null && renderer.enabled) {
				Vector3 p = o.transform.position - camera.transform.position;
				screen += "\n" + o.name + " " + renderer.sprite.name + " at " + Math.Round(Screen.width / 2 + p.x * pixelsPerUnit) + " " + Math.Round(Screen.height / 2 + p.z * pixelsPerUnit);
			}
		}
		return screen;
	}
}
