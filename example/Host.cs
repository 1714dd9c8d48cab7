/*
 * Builds the game's scenes from code and drives them from text commands read one per line until
 * input ends or the game quits. Start registers one builder for the main menu and one shared
 * builder for all six level names, loads the menu and runs a first frame. Each builder creates
 * named objects, wires UI buttons to the game's scripts and leaves some panels inactive. The
 * commands and the game's scripts find those objects by name. Each command sets the static Input
 * state or sends contacts, runs a number of frames, then clears that input.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The host's part of the engine: builds the scenes' objects with the game's scripts on them, runs
/// frames and passes a user's commands on as input.
/// </summary>
public static class Host {

	/// <summary>
	/// Order matters: index 0 is the level behind YellowButton, and indexes 1 to 5 pair with the
	/// colour buttons in MainMenu, so reordering changes which button opens which level.
	/// </summary>
	static readonly string[] Levels = { "Mansion", "Forest", "Water", "Ice", "Lava", "Space" };

	public static void Main () {
		Start ();
		string line;
		// Ends when Application.Quit sets Engine.Over or when ReadLine returns null at the end of
		// input.
		while (!Engine.Over && (line = Console.ReadLine ()) != null) {
			Command (line);
		}
	}

	/// <summary>
	/// Registers the scene builders, loads MainMenu and runs one frame.
	/// </summary>
	public static void Start () {
		// Start can run more than once, as the tests do; AddScene overwrites by name, so
		// registering again is harmless.
		Engine.Over = false;
		Engine.AddScene ("MainMenu", MainMenu);
		foreach (string level in Levels) Engine.AddScene (level, Level);
		Engine.Load ("MainMenu");
		// This first frame runs Start on every new script before any command arrives.
		Engine.Frame ();
	}

	#region SCENES

	/// <summary>
	/// The GameObject constructor already adds the object to the loaded scene. Parenting through
	/// transform.parent also records it as a child, so Show and Transform.Find can reach inactive
	/// objects that GameObject.Find skips.
	/// </summary>
	static GameObject Make (string name, GameObject parent, bool active = true) {
		GameObject obj = new GameObject (name);
		if (parent != null) obj.transform.parent = parent.transform;
		obj.SetActive (active);
		return obj;
	}

	/// <summary>
	/// When image is false the button has no Image, so Show prints no sprite for it. The click
	/// reaches the listener only while the Button is enabled and active in the hierarchy.
	/// </summary>
	static GameObject Button (string name, GameObject parent, Action click, bool image = true) {
		GameObject obj = Make (name, parent);
		if (image) obj.AddComponent<Image> ();
		obj.AddComponent<Button> ().onClick.AddListener (click);
		return obj;
	}

	static void MainMenu () {
		GameObject camera = Make ("Main Camera", null);
		camera.AddComponent<AudioSource> ();
		camera.AddComponent<EscapeClick> ();
		ButtonScript buttons = camera.AddComponent<ButtonScript> ();
		Make ("Background", null).AddComponent<AudioSource> ();
		GameObject canvas = Make ("Canvas", null);
		canvas.AddComponent<Canvas> ();

		GameObject menu = Make ("MainMenuPanel", canvas);
		Button ("PlayButton", menu, buttons.PlayButton);
		Button ("SoundButton", menu, buttons.SoundButton);
		Button ("RateButton", menu, () => buttons.Click ("RateButton"));
		Button ("MoreButton", menu, () => buttons.Click ("MoreButton"));

		// Starts inactive, so "click YesButton" reports no active button until a script activates
		// the panel.
		GameObject exit = Make ("ExitPanel", canvas, false);
		Button ("YesButton", exit, () => buttons.Click ("YesButton"));
		Button ("NoButton", exit, () => buttons.Click ("NoButton"));

		GameObject levels = Make ("LevelSelectionPanel", canvas, false);
		levels.AddComponent<AutomaticEventHanlder> ();
		LevelButtonClick choice = levels.AddComponent<LevelButtonClick> ();
		Button ("YellowButton", levels, choice.FirstLevel, false);
		string[] colours = { "GreenButton", "BrownButton", "BlueButton", "PinkButton", "BlackButton" };
		for (int i = 0; i < colours.Length; i++) {
			// The loop variable is copied into a fresh local so each lambda keeps its own level;
			// capturing i instead would leave every button reading Levels[i + 1] with i at 5,
			// which is out of range. Example: i = 0 pairs GreenButton with Forest, and i = 4 pairs
			// BlackButton with Space.
			string level = Levels[i + 1];
			Button (colours[i], levels, () => choice.SetCurrentLevel (level), false);
		}
		// These fields are set before any frame runs, so they are ready when the script's Start
		// runs on the next Engine.Frame.
		choice.Text = Make ("LevelName", levels);
		choice.Text.AddComponent<Text> ();
		choice.LevelTexture = Button ("LevelTexture", levels, buttons.DetailTexture);
		choice.LockedTexture = Make ("LockedTexture", levels);
		choice.LockedTexture.AddComponent<Image> ();

		Make ("LoadingTexture", Make ("LoadingPanel", canvas, false)).AddComponent<Image> ();
	}

	/// <summary>
	/// One builder serves the six levels; the level's name is read by the scripts themselves.
	/// </summary>
	static void Level () {
		GameObject camera = Make ("Main Camera", null);
		camera.AddComponent<AudioSource> ();
		ButtonScript buttons = camera.AddComponent<ButtonScript> ();
		Controller controller = camera.AddComponent<Controller> ();
		GameObject music = Make ("BackgroundMusic", null);
		music.AddComponent<AudioSource> ();
		music.AddComponent<BackgroundMusic> ();
		Make ("BallDeath", null).AddComponent<AudioSource> ();
		Make ("ResetPosition", null).AddComponent<AudioSource> ();
		Make ("LevelEnd", null).AddComponent<AudioSource> ();
		Make ("GoogleAnalytics", null).AddComponent<GoogleAnalytics> ();
		// Placed at the player's own starting position, (-8, 1).
		Make ("ResetPlayer", null).transform.position = new Vector3 (-8, 1, 0);

		GameObject player = Make ("Player", null);
		player.tag = "Player";
		player.transform.position = new Vector3 (-8, 1, 0);
		// The ManaRegeratorBlue object is created inactive and handed to the Player script.
		player.AddComponent<Player> ().ManaRegeratorBlue = Make ("ManaRegeratorBlue", null, false);
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<BoxCollider2D> ();

		GameObject door = Make ("MagicDoor", null);
		door.tag = "PassFactor";
		door.transform.position = new Vector3 (9, 1, 0);
		// The renderer and the trigger collider both start disabled. Contact looks only at enabled
		// colliders, so "trigger MagicDoor" fails until a script enables the collider.
		door.AddComponent<ParticleRenderer> ().enabled = false;
		CircleCollider2D doorway = door.AddComponent<CircleCollider2D> ();
		doorway.isTrigger = true;
		doorway.enabled = false;

		GameObject flashBang = Make ("FlashBang", null, false);
		// Ten balls along y = 2 at x = i - 6, that is from -5 for RedBall1 to 4 for RedBall10.
		// Each ball gets a trigger collider and a solid one, so both "trigger" and "collide"
		// commands find a match. Each ball's Prefab is the ball itself, and all balls share one
		// inactive FlashBang.
		for (int i = 1; i <= 10; i++) {
			GameObject ball = Make ("RedBall" + i, null);
			ball.transform.position = new Vector3 (i - 6, 2, 0);
			RedBall redBall = ball.AddComponent<RedBall> ();
			redBall.Prefab = ball;
			redBall.FlashBangEffect = flashBang;
			ball.AddComponent<CircleCollider2D> ().isTrigger = true;
			ball.AddComponent<CircleCollider2D> ();
		}
		GameObject spikes = Make ("Spikes", null);
		// The solid BoxCollider2D means "collide Spikes" finds a contact and "trigger Spikes" does
		// not.
		spikes.tag = "DeathPath";
		spikes.transform.position = new Vector3 (2, -1, 0);
		spikes.AddComponent<BoxCollider2D> ();

		GameObject canvas = Make ("Canvas", null);
		canvas.AddComponent<Canvas> ();
		GameObject hud = Make ("HudPanel", canvas);
		Make ("CueBallValue", hud).AddComponent<Text> ();
		Make ("RedBallValue", hud).AddComponent<Text> ();
		Make ("ScoreValue", hud).AddComponent<Text> ();
		Button ("PauseButton", hud, () => buttons.Click ("PauseButton"));
		// LeftButton and RightButton carry only an Image and no Button, so "click" rejects them;
		// touches drive them instead.
		Make ("LeftButton", hud).AddComponent<Image> ();
		Make ("RightButton", hud).AddComponent<Image> ();
		Button ("JumpButton", hud, controller.Jump, false);
		Make ("InstructionPanel", canvas);

		GameObject paused = Make ("PausedPanel", canvas, false);
		Button ("ResumeButton", paused, () => buttons.Click ("ResumeButton"));
		// Two objects are named MenuButton. GameObject.Find returns the first active one in
		// creation order, so "click MenuButton" reaches whichever panel is active, and this one
		// when both are.
		Button ("MenuButton", paused, () => buttons.Click ("MenuButton"));

		GameObject gameOver = Make ("GameOverPanel", canvas, false);
		Make ("GameOverTitle", gameOver).AddComponent<Text> ();
		// Both buttons start inactive inside an already inactive panel, so showing the panel alone
		// does not reveal them.
		Button ("RestartButton", gameOver, () => buttons.Click ("RestartButton")).SetActive (false);
		Button ("NextButton", gameOver, () => buttons.Click ("NextButton")).SetActive (false);
		Button ("MenuButton", gameOver, () => buttons.Click ("MenuButton"));
	}

	#endregion

	#region COMMANDS

	/// <summary>
	/// Runs one command line: wait, click, key, axis, touch, trigger, collide or show.
	/// </summary>
	public static void Command (string line) {
		// Words are split on single spaces with empty entries dropped, so runs of spaces are
		// allowed.
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith ("#")) return;
		// The name is the rest of the trimmed line after the command word, so inner spaces
		// survive: "click Main Camera" gives "Main Camera".
		string name = line.Trim ().Substring (words[0].Length).Trim ();
		try {
			switch (words[0]) {
			case "wait":
				Frames (Number (words[1]));
				break;
			case "click":
				GameObject target = GameObject.Find (name);
				if (target == null || target.GetComponent<Button> () == null) {
					Console.WriteLine ("no active button " + name);
					break;
				}
				// Runs OnSubmit on the target's Button, which skips a disabled or inactive button,
				// then one frame lets the scripts react.
				ExecuteEvents.Execute (target, new PointerEventData (EventSystem.current), ExecuteEvents.submitHandler);
				Engine.Frame ();
				break;
			case "key":
				// The key counts as down for exactly one frame. Enum.Parse is case-sensitive, so
				// "key space" lands in the catch below.
				Input.keys.Add ((KeyCode)Enum.Parse (typeof (KeyCode), name));
				Engine.Frame ();
				Input.keys.Clear ();
				break;
			case "axis":
				// "axis Horizontal 1 1" holds the axis at 1 for 60 frames, then resets it to 0.
				Input.axes[words[1]] = Number (words[2]);
				Frames (Number (words[3]));
				Input.axes[words[1]] = 0;
				break;
			case "touch":
				Touch (new Vector2 (Number (words[1]), Number (words[2])), Number (words[3]));
				break;
			case "trigger":
			case "collide":
				// Both objects are found among active ones only; the command word picks a trigger
				// or a solid collider.
				if (Engine.Contact (GameObject.Find ("Player"), GameObject.Find (name), words[0] == "trigger")) {
					Engine.Frame ();
				} else {
					Console.WriteLine ("no contact with " + name);
				}
				break;
			case "show":
				Show (name == "" ? "Canvas" : name);
				break;
			default:
				Console.WriteLine ("unknown command: " + words[0]);
				break;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Console.WriteLine ("cannot read: " + line.Trim ());
		}
	}

	static float Number (string word) {
		// InvariantCulture makes "0.35" parse the same under any system locale.
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static int FrameCount (float seconds) {
		// Frames are counted at the fixed FrameTime, not scaled by Time.timeScale, so waits still
		// advance while the game is paused. Examples: 1 s gives 60 frames, 0.35 s gives 21, and
		// 0.001 s rounds to 0, which runs no frame.
		return (int)Math.Round (seconds / Engine.FrameTime);
	}

	static void Frames (float seconds) {
		// Stops early once the game has quit.
		for (int i = FrameCount (seconds); i > 0 && !Engine.Over; i--) {
			Engine.Frame ();
		}
	}

	/// <summary>
	/// A finger rests at the position: Began on the first frame, Ended on the last, Stationary between.
	/// </summary>
	static void Touch (Vector2 position, float seconds) {
		int frames = FrameCount (seconds);
		for (int i = 0; i < frames && !Engine.Over; i++) {
			// Example: 1 s gives 60 frames, with Began on frame 0, Stationary on frames 1 to 58
			// and Ended on frame 59. A single frame gets only Began, because i == 0 is tested
			// first.
			TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
			Input.touches.Add (new Touch { position = position, phase = phase });
			Engine.Frame ();
			// Cleared after each frame so a touch never lingers into later frames.
			Input.touches.Clear ();
		}
	}

	static void Show (string name) {
		// Falls back to a search among all objects, so an inactive object is reported as inactive
		// rather than as missing.
		GameObject obj = GameObject.Find (name) ?? Engine.objects.Find (o => o.name == name);
		if (obj == null) {
			Console.WriteLine ("no object " + name);
		} else if (!obj.activeInHierarchy) {
			Console.WriteLine (name + " inactive");
		} else {
			Show (obj, "");
		}
	}

	static void Show (GameObject obj, string indent) {
		string line = indent + obj.name;
		Vector3 position = obj.transform.position;
		// The position is left out when x and y are both zero; z is never shown.
		if (position.x != 0 || position.y != 0) line += " at " + (Vector2)position;
		Text text = obj.GetComponent<Text> ();
		if (text != null) line += " \"" + text.text + "\"";
		Image image = obj.GetComponent<Image> ();
		if (image != null) line += " sprite " + (image.sprite ? image.sprite.name : "none") + (image.enabled ? "" : " hidden");
		Button button = obj.GetComponent<Button> ();
		if (button != null && !button.enabled) line += " off";
		ParticleRenderer particles = obj.GetComponent<ParticleRenderer> ();
		if (particles != null) line += " particles " + OnOff (particles.enabled) + " texture " + (particles.material.mainTexture ? particles.material.mainTexture.name : "none");
		Collider2D collider = obj.GetComponent<Collider2D> ();
		if (collider != null) line += " collider " + OnOff (collider.enabled);
		Rigidbody2D body = obj.GetComponent<Rigidbody2D> ();
		if (body != null) line += " force " + body.force;
		Console.WriteLine (line);
		for (int i = 0; i < obj.transform.childCount; i++) {
			GameObject child = obj.transform.GetChild (i).gameObject;
			// Only children active in themselves are shown, indented two more spaces per level.
			// The parent is already active here, so each child shown is active in the hierarchy.
			if (child.activeSelf) Show (child, indent + "  ");
		}
	}

	static string OnOff (bool on) {
		return on ? "on" : "off";
	}

	#endregion
}
