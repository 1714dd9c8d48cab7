/*
 * Holds game-wide static state and drives UI navigation by panel name. Each GameScreen value is
 * the name of a direct child of the object named "Canvas". SetScreen hides every child, activates
 * the named one and records it in CurrentScreen, and GoBack maps the current screen to the one
 * before it. Pause and Resume swap the Hud and Paused panels, set Time.timeScale, and flip
 * Started, which gates input in Player and Controller.
 */
using UnityEngine;

/// <summary>
/// These strings must match the child object names under Canvas exactly, because GetPanel and
/// Transform.Find look panels up by name.
/// </summary>
public class GameScreen
{
    public static string Exit        = "ExitPanel";
    public static string MainMenu    = "MainMenuPanel";
    public static string Setting     = "SettingPanel";
    public static string Games       = "GamesPanel";
    public static string Region      = "RegionPanel";
    public static string LevelSelection = "LevelSelectionPanel";
    public static string MissionBrief = "MissionBriefPanel";
    public static string Loading     = "LoadingPanel";
    public static string GamePlay    = "GamePlay";
    public static string Hud         = "HudPanel";
    public static string Paused      = "PausedPanel";
    public static string GameOver    = "GameOverPanel";
}

public class Interaction
{
    public static string TimeLabel = "HudTimeLabel";

    public static string TargetAchievedLabel = "TargetAchievedLabel";
    public static string TargetFailedLabel = "TargetFailedLabel";

    public static string NextButton  = "NextButton";
    public static string RetryButton = "RetryButton";
}

public class GameStatus : MonoBehaviour {
    
    /// <summary>
    /// UpdateVolume applies this value to every AudioSource, and Player.Start re-applies it when a
    /// level loads.
    /// </summary>
    public static float Volume = 1.0f;
    public static bool IsVolumeOn = true;
    public static int CurrentLevelIndex = 0;
    public static string CurrentScreen = GameScreen.MainMenu;
    public static string GameOverStatus = string.Empty;
    public static GameObject CurrentGun = null;
    public static GameObject TargetLocked = null;
    /// <summary>
    /// Player.Update and Controller.Movement skip all input and game logic while this is false.
    /// </summary>
    public static bool Started = true;
    public static bool Initialized = false;
	
    /// <summary>
    /// GetPanel returns null for a name that isn't found, so both the Paused and Hud panels must
    /// exist under Canvas.
    /// </summary>
    public static void Pause()
    {
        GetPanel(GameScreen.Paused).SetActive(true);
        GetPanel(GameScreen.Hud).SetActive(false);
        CurrentScreen = GameScreen.Paused;
        
        // With timeScale at 0, deltaTime-scaled movement and physics stop, but Update keeps
        // running.
        Time.timeScale = 0;
        Started = false;
    }

    public static void TimeStop()
    {
        Time.timeScale = 0;
    }

    public static void TimeResume()
    {
        Time.timeScale = 1;
    }

    
    /// <summary>
    /// This only acts from GamePlay or Paused; on any other screen the call does nothing.
    /// </summary>
    public static void TogglePause()
    {
        if (CurrentScreen == GameScreen.GamePlay)
        {
            Pause();
        }
        else if(CurrentScreen == GameScreen.Paused)
        {
            Resume();
        }
    }

    /// <summary>
    /// This also sets CurrentScreen to GamePlay when it is called from Player.Start, not only when
    /// leaving the pause screen.
    /// </summary>
    public static void Resume()
    {
        Get<Canvas>("Canvas").transform.Find(GameScreen.Hud).gameObject.SetActive(true);
        Get<Canvas>("Canvas").transform.Find(GameScreen.Paused).gameObject.SetActive(false);
        CurrentScreen = GameScreen.GamePlay;

        Time.timeScale = 1;
        Started = true;
    }

    /// <summary>
    /// This restores time and input without touching any panel.
    /// </summary>
    public static void ResumeLoading()
    {
        Time.timeScale = 1;
        Started = true;
    }

    /// <summary>
    /// This sets the volume on the AudioSources found at the time of the call. Sources created
    /// later keep their own volume until this is called again.
    /// </summary>
    public static void UpdateVolume(float volume)
    {
        Volume = volume;

        foreach (AudioSource objectAudioSource in FindObjectsOfType<AudioSource>())
        {
            objectAudioSource.volume = volume;
        }
    }

    /// <summary>
    /// GameObject.Find only returns an active object with this name. Convert.ChangeType hands back
    /// the component unchanged when its type already equals T.
    /// </summary>
    public static T Get<T>(string name)
    {
        GameObject gameObject = GameObject.Find(name);
        Component dataType =
        gameObject.GetComponent(typeof(T));

        return (T)System.Convert.ChangeType(dataType, typeof(T));
    }

	public static void ToggleSlowMotion()
	{
		// This toggles only between exactly 1 and 0.2; any other timeScale, such as 0 while
		// paused, is left unchanged.
		if (Time.timeScale == 1.0f)
		{
			Time.timeScale = 0.2f;
		}
		else if (Time.timeScale == 0.2f)
		{
			Time.timeScale = 1.0f;
		}
	}
    /// <summary>
    /// Hide and show the gun
    /// </summary>
    /// <param name="visible"></param>
    public static void SetActive(bool visible)
    {
        // GameObject.Find only sees active objects, and any gun not found is skipped.
        GameObject pistol   = GameObject.Find("Pistol");
        GameObject shotgun  = GameObject.Find("Shotgun");
        GameObject sniper   = GameObject.Find("Sniper");
        
        if (pistol != null)
        {
            pistol.SetActive(visible);
        }

        if (shotgun != null)
        {
            shotgun.SetActive(visible);
        }

        if (sniper != null)
        {
            sniper.SetActive(visible);
        }
    }

    /// <summary>
    /// UI navigation code
    /// </summary>
    private static void HideAll()
    {
        // Iterating the Canvas transform reaches inactive children too, so every direct child is
        // deactivated.
        Canvas canvas = GameStatus.Get<Canvas>("Canvas");

        int total = canvas.transform.childCount;
        for (int i = 0; i < total; i++)
        {
            Transform childCanvas = canvas.transform.GetChild(i);
            childCanvas.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// This does a linear search of Canvas's direct children and returns the first whose name
    /// matches, including inactive ones, or null if none does.
    /// </summary>
    private static GameObject GetPanel(string panelName)
    {
        Canvas canvas = GameStatus.Get<Canvas>("Canvas");

        int total = canvas.transform.childCount;
        for (int i = 0; i < total; i++)
        {
            Transform childCanvas = canvas.transform.GetChild(i);
            if (panelName == childCanvas.name)
            {
                return childCanvas.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Hiding everything first leaves exactly one panel active, including hiding the Hud. An
    /// unknown name leaves panel null, which throws before CurrentScreen is updated.
    /// </summary>
    public static void SetScreen(string panelName)
    {
        HideAll();
        
        GameObject panel = GetPanel(panelName);
        panel.SetActive(true);
        
        CurrentScreen = panelName;
    }

    /// <summary>
    /// The checks run in sequence and SetScreen changes CurrentScreen, but each destination is
    /// tested before its source. For example, MissionBrief goes to LevelSelection, whose check has
    /// already passed, so only one step is taken per call.
    /// </summary>
    public static void GoBack()
    {
        if (CurrentScreen == GameScreen.Exit)
        {

        }

        if (CurrentScreen == GameScreen.MainMenu)
        {
            SetScreen(GameScreen.Exit);
        }
        
        if (CurrentScreen == GameScreen.Setting)
        {
            SetScreen(GameScreen.MainMenu);
        }

        if (CurrentScreen == GameScreen.Games)
        {
            SetScreen(GameScreen.MainMenu);
        }

        if (CurrentScreen == GameScreen.Region)
        {
            SetScreen(GameScreen.MainMenu);
        }

        if (CurrentScreen == GameScreen.LevelSelection)
        {
            SetScreen(GameScreen.MainMenu);
        }

        if (CurrentScreen == GameScreen.MissionBrief)
        {
            SetScreen(GameScreen.LevelSelection);
        }

        if (CurrentScreen == GameScreen.Loading)
        {

        }

        if (CurrentScreen == GameScreen.GamePlay)
        {

        }

        if (CurrentScreen == GameScreen.Hud)
        {
            
        }

        if (CurrentScreen == GameScreen.GameOver)
        {
            
        }

        if (CurrentScreen == GameScreen.Paused)
        {
            Resume();
        }
    }
}
