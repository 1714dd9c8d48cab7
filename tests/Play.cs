using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh on the main menu, with the scripts' statics set back and
/// PlayerPrefs emptied, and plays it through the example's commands.
/// </summary>
public abstract class Play {

	readonly StringWriter output = new StringWriter ();

	protected Play () {
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		GameVariables.Reset ();
		GameVariables.CurrentLevel = "Mansion";
		GameVariables.CurrentLevelIndex = 0;
		GameStatus.Volume = 1;
		GameStatus.IsVolumeOn = true;
		GameStatus.CurrentScreen = GameScreen.MainMenu;
		GameStatus.Started = true;
		Time.timeScale = 1;
		Host.Start ();
	}

	/// <summary>
	/// All that the game printed since the test began.
	/// </summary>
	protected string Printed { get { return output.ToString (); } }

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	protected string Run (params string[] commands) {
		int start = output.GetStringBuilder ().Length;
		foreach (string command in commands) Host.Command (command);
		return Printed.Substring (start);
	}

	/// <summary>
	/// From the main menu, chooses a level and loads it through the loading screen.
	/// </summary>
	protected void Enter (string levelButton = "YellowButton") {
		Run ("click PlayButton", "click " + levelButton, "click LevelTexture");
		for (int i = 0; i < 300 && GameStatus.CurrentScreen != GameScreen.GamePlay; i++) Run ("wait 0.1");
	}

	protected void PopAllBalls () {
		for (int i = 1; i <= 10; i++) Run ("trigger RedBall" + i);
	}

	protected void PassLevel () {
		PopAllBalls ();
		Run ("trigger MagicDoor");
	}

	protected static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	protected static string Label (string name) {
		return Find (name).GetComponent<Text> ().text;
	}

	protected static string Sprite (string name) {
		return Find (name).GetComponent<Image> ().sprite.name;
	}

	/// <summary>
	/// The panels of the canvas that show.
	/// </summary>
	protected static string[] Panels () {
		Transform canvas = Find ("Canvas").transform;
		return Enumerable.Range (0, canvas.childCount).Select (canvas.GetChild).Where (panel => panel.gameObject.activeSelf).Select (panel => panel.name).ToArray ();
	}

	protected static float X () {
		return Find ("Player").transform.position.x;
	}

	protected static Vector2 Force () {
		return Find ("Player").GetComponent<Rigidbody2D> ().force;
	}

	/// <summary>
	/// The chosen level on the level selection: its button on and the lock hidden, or the reverse.
	/// </summary>
	protected static void AssertOpen (bool open) {
		Assert.Equal (open, Find ("LevelTexture").GetComponent<Button> ().enabled);
		Assert.Equal (!open, Find ("LockedTexture").GetComponent<Image> ().enabled);
	}
}
