/*
 * Keeps per-run level parameters in static fields: lives, remaining red balls and score, plus
 * copies meant for restarting. SetGameParameters sets both the live and restart values. Reset
 * returns to fixed defaults, and RestartLevel reloads the scene named by CurrentLevel. ScreenShot
 * writes numbered captures whose counter is saved in PlayerPrefs.
 */
using UnityEngine;

public class GameVariables{
    
    public static string CurrentLevel = "Mansion";
    public static int PlayerLife = 3;
    public static int TotalRedBalls = 10;
    public static ulong Score = 0;
    
    public static int RestartPlayerLife = 0;
    public static int RestartTotalRedBalls = 0;
    public static GameObject PassFactor = null;

    //For save level, retreive level and condition(unlock/lock)
    public static string[] LevelList = new string[6] { "Mainsion", "Forest", "Water", "Ice", "Lava", "Space" };
    /// <summary>
    /// This is an index into LevelList, so it must stay between 0 and 5; Player clamps it at 5.
    /// </summary>
    public static int CurrentLevelIndex = 0;
    

    /// <summary>
    /// Reset restores the fixed defaults of 3 and 10, not the Restart values. After
    /// SetGameParameters with 5 lives and 20 balls, RestartLevel comes back with 3 lives and 10
    /// balls.
    /// </summary>
    public static void Reset()
    {
        PassFactor = null;
        
        PlayerLife = 3;
        TotalRedBalls = 10;
        Score = 0;

        RestartPlayerLife = 3;
        RestartTotalRedBalls = 10;
        
    }
    public static void SetGameParameters(string levelName, int nLife, int nBalls)
    {
        CurrentLevel = levelName;
        PlayerLife = nLife;
        TotalRedBalls = nBalls;

        RestartPlayerLife = nLife;
        RestartTotalRedBalls = nBalls;
    }

    public static void RestartLevel()
    {
        Reset();
        Application.LoadLevel(CurrentLevel);
    }

}

public static class ScreenShot
{
    /// <summary>
    /// The counter is read once, on first use; a missing key gives 0, so the first capture is named
    /// 1.png.
    /// </summary>
    private static int NumScreenShots = PlayerPrefs.GetInt("Screenshot");
    public static void Capture(int superSize)
    {
        // The counter is incremented before the path is built and saved afterwards, so numbering
        // continues in the next session. superSize multiplies the capture resolution.
        NumScreenShots++;
        var path = "D:/ScreenShots/" + NumScreenShots + ".png";
        Application.CaptureScreenshot(path, superSize);
        PlayerPrefs.SetInt("Screenshot", NumScreenShots);
    }
}
