/*
 * Tests single rules of the game scripts, each from the fresh main menu that Play sets up. The
 * rules are how GoBack steps between screens, when pausing acts, that balls and lives stop at
 * zero, where passing Space leaves the level index, and that muting holds across screens.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : Play {

	[Fact]
	public void CanvasStatusGoBackMovesOneStepACall () {
		Run ("click PlayButton");
		CanvasStatus.GoBack ();
		Assert.Equal (new[] { "MainMenuPanel" }, Panels ());
		CanvasStatus.GoBack ();
		Assert.Equal (new[] { "ExitPanel" }, Panels ());
		// A third call finds the exit panel already showing and leaves it, so the steps end there.
		CanvasStatus.GoBack ();
		Assert.Equal (new[] { "ExitPanel" }, Panels ());
	}

	[Fact]
	public void GoBackResumesPausedPlay () {
		Enter ();
		Run ("wait 5", "click PauseButton", "wait 1");
		GameStatus.GoBack ();
		Assert.Equal (new[] { "HudPanel" }, Panels ());
		Assert.True (GameStatus.Started);
		Run ("click PauseButton", "wait 1");
		CanvasStatus.GoBack ();
		Assert.Equal (new[] { "HudPanel" }, Panels ());
		Assert.True (GameStatus.Started);
	}

	[Fact]
	public void TogglePauseActsOnlyInPlay () {
		// On the main menu the toggle changes neither the screen nor the panels.
		GameStatus.TogglePause ();
		Assert.Equal (new[] { "MainMenuPanel" }, Panels ());
		Assert.Equal (GameScreen.MainMenu, GameStatus.CurrentScreen);
		Enter ();
		GameStatus.TogglePause ();
		Assert.Equal (GameScreen.Paused, GameStatus.CurrentScreen);
		Assert.False (GameStatus.Started);
		GameStatus.TogglePause ();
		Assert.True (GameStatus.Started);
	}

	[Fact]
	public void SetScreenWithAMissingPanelThrows () {
		Assert.Throws<NullReferenceException> (() => GameStatus.SetScreen (GameScreen.Setting));
	}

	[Fact]
	public void BallPoppedWithNoneLeftScoresNothing () {
		Enter ();
		// With no balls left, a pop keeps the count at zero and adds nothing to the score.
		GameVariables.TotalRedBalls = 0;
		Run ("trigger RedBall1");
		Assert.Equal (0, GameVariables.TotalRedBalls);
		Assert.Equal (0UL, GameVariables.Score);
	}

	[Fact]
	public void LivesStopAtZero () {
		Enter ();
		GameVariables.PlayerLife = 0;
		Run ("collide Spikes");
		Assert.Equal (0, GameVariables.PlayerLife);
	}

	[Fact]
	public void PassingSpaceKeepsIndexFiveAndNextLandsOnSpace () {
		PlayerPrefs.SetInt ("Space", 1);
		Enter ("BlackButton");
		Assert.Contains ("[scene] Space", Printed);
		// Passing Space keeps index 5 and stores 5 under its key, Forest stays 0, and Next loads
		// Space again.
		PassLevel ();
		Assert.Equal (5, GameVariables.CurrentLevelIndex);
		Assert.Equal (5, PlayerPrefs.GetInt ("Space"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Forest"));
		Run ("click NextButton", "wait 1");
		Assert.Equal ("Space", Label ("LevelName"));
	}

	[Fact]
	public void SoundOffHoldsInTheLevelAndBackOnTheMenu () {
		// Muting on the menu gives the level's music volume 0, and the main camera still reports 0
		// after going back through the pause menu.
		Run ("click SoundButton");
		Enter ();
		Assert.Equal (0, Find ("BackgroundMusic").GetComponent<AudioSource> ().volume);
		Run ("wait 5", "click PauseButton", "wait 1", "click MenuButton", "wait 1");
		Assert.Contains ("[sound] Main Camera volume 0", Run ("click PlayButton"));
	}
}
