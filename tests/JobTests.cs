/*
 * Plays each of the game's jobs through the same text commands a user types, using the Run and
 * query helpers inherited from Play. The tests then check the printed output, the panels and
 * sprites shown, PlayerPrefs and the static game state. The expected numbers follow from the fixed
 * 60-frame second, from forces that only add up, and from the object layout built in Host.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the game, run as a user runs it.
/// </summary>
public class JobTests : Play {

	[Fact]
	public void MainMenuAtStartOrLevelSelectionWhenAsked () {
		// Loading MainMenu prints the scene line first. The background sound plays during the
		// first frame that Start runs.
		Assert.Contains ("[scene] MainMenu\n[sound] Background volume 1", Printed);
		Assert.Equal (new[] { "MainMenuPanel" }, Panels ());
		Assert.Equal ("SoundButtonOn", Sprite ("SoundButton"));
		// Host.Start reloads MainMenu, so the screen chosen here decides the panel shown at load.
		GameStatus.CurrentScreen = GameScreen.LevelSelection;
		Host.Start ();
		Assert.Equal (new[] { "LevelSelectionPanel" }, Panels ());
	}

	[Fact]
	public void SoundOffAndOn () {
		Assert.Contains ("[sound] Main Camera volume 1", Run ("click SoundButton"));
		Assert.Equal ("SoundButtonOff", Sprite ("SoundButton"));
		Assert.Contains ("[sound] Main Camera volume 0", Run ("click PlayButton"));
		Run ("key Escape");
		Assert.Contains ("[sound] Background volume 1", Run ("click SoundButton"));
		Assert.Equal ("SoundButtonOn", Sprite ("SoundButton"));
	}

	[Fact]
	public void PlayShowsLevelSelectionWithTheCurrentLevelPressed () {
		Run ("click PlayButton", "wait 1");
		Assert.Equal (new[] { "LevelSelectionPanel" }, Panels ());
		Assert.Equal ("Mansion", Label ("LevelName"));
	}

	[Fact]
	public void ChosenLevelIsLockedUntilSavedAndMansionNever () {
		PlayerPrefs.SetInt ("Water", 2);
		Run ("click PlayButton", "click GreenButton");
		Assert.Equal ("Forest", Label ("LevelName"));
		Assert.Equal ("Forest", Sprite ("LevelTexture"));
		AssertOpen (false);
		Run ("click BrownButton");
		Assert.Equal ("Water", Sprite ("LevelTexture"));
		AssertOpen (true);
		Run ("click GreenButton", "click YellowButton");
		Assert.Equal ("Mansion", Sprite ("LevelTexture"));
		AssertOpen (true);
	}

	[Fact]
	public void BackKeyGoesBackOneStepAPress () {
		Run ("click PlayButton");
		Assert.Contains ("[sound] Main Camera", Run ("key Escape"));
		Assert.Equal (new[] { "MainMenuPanel" }, Panels ());
		Run ("key Escape");
		Assert.Equal (new[] { "ExitPanel" }, Panels ());
		Run ("key Escape");
		Assert.Equal (new[] { "ExitPanel" }, Panels ());
	}

	[Fact]
	public void ExitDialogNoReturnsAndYesQuits () {
		Run ("key Escape", "click NoButton");
		Assert.Equal ("NoButtonOn", Sprite ("NoButton"));
		// 0.35 s is 21 frames.
		Run ("wait 0.35");
		Assert.Equal ("NoButtonOff", Sprite ("NoButton"));
		Run ("wait 1");
		Assert.Equal (new[] { "MainMenuPanel" }, Panels ());
		Assert.Contains ("[quit]", Run ("key Escape", "click YesButton", "wait 1"));
		Assert.True (Engine.Over);
	}

	[Fact]
	public void RateAndMoreGamesOpenTheirAddresses () {
		Assert.Contains ("[url] \n", Run ("click RateButton", "wait 1"));
		Assert.Contains ("[url] https://play.google.com/store/apps/developer?id=Sample%20Publisher&hl=en", Run ("click MoreButton", "wait 1"));
	}

	[Fact]
	public void LoadingScreenLoadsTheChosenLevelUnlessLocked () {
		Run ("click PlayButton", "click GreenButton", "click LevelTexture", "wait 1");
		Assert.Equal (new[] { "LevelSelectionPanel" }, Panels ());
		PlayerPrefs.SetInt ("Forest", 1);
		Run ("click GreenButton", "click LevelTexture", "wait 1");
		Assert.Equal (new[] { "LoadingPanel" }, Panels ());
		// The spinning loading texture shows the level load has begun. Wait 25, or 1500 frames,
		// lets it finish.
		Assert.True (Find ("LoadingTexture").transform.eulerAngles.z > 0);
		Assert.Contains ("[scene] Forest", Run ("wait 25"));
	}

	[Fact]
	public void LevelStartsWithAdsInstructionsThenHud () {
		Enter ();
		Assert.Contains ("[analytics] Main Menu\n[ad] banner\n[ad] interstitial", Printed);
		Assert.Equal (new[] { "InstructionPanel" }, Panels ());
		Assert.Equal ("Mansion", Find ("MagicDoor").GetComponent<ParticleRenderer> ().material.mainTexture.name);
		Run ("wait 5");
		Assert.Equal (new[] { "HudPanel" }, Panels ());
		Assert.Equal (new[] { "3", "10", "0" }, new[] { Label ("CueBallValue"), Label ("RedBallValue"), Label ("ScoreValue") });
	}

	[Fact]
	public void KeyboardMovesAndJumps () {
		Enter ();
		float x = X ();
		Run ("axis Horizontal 1 1");
		// Axis 1 held for 60 frames should move the player 2 units, checked to two decimals.
		Assert.Equal (x + 2, X (), 2);
		Run ("key Space");
		// Rigidbody2D.AddForce only sums, so this checks the force from one jump.
		Assert.Equal (500, Force ().y);
	}

	[Fact]
	public void TouchZonesMoveAndJumpButtonJumps () {
		Enter ();
		Run ("wait 5");
		float x = X ();
		Run ("touch 100 500 1");
		// A one-second touch lasts 60 frames. Moving at 2.5 units a second on every frame but the
		// final Ended one gives 2.5 × 59 / 60. The left touch at x = 100 sits on the left of a
		// 1920-wide screen.
		Assert.Equal (x - 2.5 * 59 / 60, X (), 2);
		Assert.Equal ("LeftButtonOff", Sprite ("LeftButton"));
		Run ("touch 700 500 1", "touch 1500 500 1");
		Assert.Equal (x, X (), 2);
		Run ("click JumpButton");
		// Forces total up over the whole test, so 800 counts every push applied so far.
		Assert.Equal (800, Force ().y);
	}

	[Fact]
	public void PoppingARedBallScoresAndHittingItKills () {
		Enter ();
		float ball = Find ("RedBall1").transform.position.x;
		Assert.Contains ("[sound] BallDeath", Run ("trigger RedBall1"));
		Assert.Null (Find ("RedBall1"));
		// Instantiate names the copy after the original plus "(Clone)" and places it at the popped
		// ball's x.
		Assert.Equal (ball, Find ("FlashBang(Clone)").transform.position.x);
		Assert.Equal (9, GameVariables.TotalRedBalls);
		Assert.Equal (10UL, GameVariables.Score);
		Assert.Equal (1200, Force ().y);
		Run ("collide RedBall2");
		Assert.Equal (2, GameVariables.PlayerLife);
	}

	[Fact]
	public void DyingThreeTimesFails () {
		Enter ();
		Run ("axis Horizontal 1 1");
		Assert.Contains ("[sound] ResetPosition", Run ("collide Spikes"));
		Assert.Equal (Find ("ResetPlayer").transform.position.x, X ());
		Assert.NotNull (Find ("ManaRegeratorBlue(Clone)"));
		Assert.Equal (2, GameVariables.PlayerLife);
		Run ("collide Spikes", "collide Spikes");
		Assert.Equal (new[] { "GameOverPanel" }, Panels ());
		Assert.Equal ("Failed", Label ("GameOverTitle"));
		Assert.NotNull (Find ("RestartButton"));
	}

	[Fact]
	public void DoorOpensAfterTenBallsAndPasses () {
		Enter ();
		// The door's trigger collider starts disabled, so no contact is found until all ten balls
		// are popped.
		Assert.Contains ("no contact with MagicDoor", Run ("trigger MagicDoor"));
		PopAllBalls ();
		Assert.True (Find ("MagicDoor").GetComponent<ParticleRenderer> ().enabled);
		Assert.Contains ("[sound] LevelEnd", Run ("trigger MagicDoor"));
		Assert.Equal ("Passed", Label ("GameOverTitle"));
		Assert.NotNull (Find ("NextButton"));
		// Passing the first level stores 1 under Forest, the next level's key.
		Assert.Equal (1, PlayerPrefs.GetInt ("Forest"));
	}

	[Fact]
	public void PauseStopsThePlayerUntilResumed () {
		Enter ();
		Run ("wait 5", "click PauseButton", "wait 1");
		Assert.Equal (new[] { "PausedPanel" }, Panels ());
		Assert.Equal (0f, Time.timeScale);
		float x = X ();
		Run ("axis Horizontal 1 1");
		// With timeScale 0, deltaTime is 0, so held input moves nothing even though wait still
		// runs frames.
		Assert.Equal (x, X ());
		Run ("click ResumeButton", "wait 1", "axis Horizontal 1 1");
		Assert.Equal (new[] { "HudPanel" }, Panels ());
		Assert.Equal (x + 2, X (), 2);
	}

	[Fact]
	public void RestartBringsBackLivesAndBalls () {
		Enter ();
		Run ("trigger RedBall1", "collide Spikes", "collide Spikes", "collide Spikes");
		Assert.Contains ("[scene] Mansion", Run ("click RestartButton", "wait 1"));
		Assert.Equal (3, GameVariables.PlayerLife);
		Assert.Equal (10, GameVariables.TotalRedBalls);
		Assert.Equal (0UL, GameVariables.Score);
	}

	[Fact]
	public void MenuReturnsToMainMenuAndNextToTheNextLevel () {
		Enter ();
		Run ("wait 5", "click PauseButton", "wait 1");
		Assert.Contains ("[scene] MainMenu", Run ("click MenuButton", "wait 1"));
		Assert.Equal (new[] { "MainMenuPanel" }, Panels ());
		Enter ();
		PassLevel ();
		Assert.Contains ("[scene] MainMenu", Run ("click NextButton", "wait 1"));
		Assert.Equal (new[] { "LevelSelectionPanel" }, Panels ());
		Assert.Equal ("Forest", Label ("LevelName"));
		AssertOpen (true);
	}

	[Fact]
	public void ScreenshotsAreNumberedOnAndKept () {
		Enter ();
		string shot = Run ("key C");
		int number = PlayerPrefs.GetInt ("Screenshot");
		// The screenshot number comes from the Screenshot counter in PlayerPrefs and rises by one
		// for each shot.
		Assert.Contains ("[screenshot] D:/ScreenShots/" + number + ".png", shot);
		Assert.True (File.Exists ("D:/ScreenShots/" + number + ".png"));
		Run ("key C");
		Assert.Equal (number + 1, PlayerPrefs.GetInt ("Screenshot"));
	}

	[Fact]
	public void DeleteKeyForgetsProgress () {
		Enter ();
		PlayerPrefs.SetInt ("Forest", 1);
		Assert.Contains ("Player Prefs Deleted!", Run ("key Delete"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Forest"));
	}

	[Fact]
	public void BackgroundMusicPlaysAgainAfterAPause () {
		Enter ();
		// No music in the first 4.5 s, that is 270 frames; it should play again within the next 25
		// s.
		Assert.DoesNotContain ("[sound] BackgroundMusic", Run ("wait 4.5"));
		Assert.Contains ("[sound] BackgroundMusic", Run ("wait 25"));
	}

	[Fact]
	public void TimeAndGunHelpers () {
		GameStatus.ToggleSlowMotion ();
		Assert.Equal (0.2f, Time.timeScale);
		GameStatus.ToggleSlowMotion ();
		Assert.Equal (1f, Time.timeScale);
		GameStatus.TimeStop ();
		// Toggling slow motion while time is stopped leaves timeScale at 0.
		GameStatus.ToggleSlowMotion ();
		Assert.Equal (0f, Time.timeScale);
		GameStatus.TimeResume ();
		Assert.Equal (1f, Time.timeScale);
		GameStatus.TimeStop ();
		GameStatus.Started = false;
		GameStatus.ResumeLoading ();
		Assert.True (GameStatus.Started && Time.timeScale == 1);
		// Each new GameObject joins the loaded scene, so SetActive(false) is expected to
		// deactivate all three guns by name.
		GameObject[] guns = { new GameObject ("Pistol"), new GameObject ("Shotgun"), new GameObject ("Sniper") };
		GameStatus.SetActive (false);
		Assert.All (guns, gun => Assert.False (gun.activeSelf));
	}
}
