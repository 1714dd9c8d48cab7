/*
 * Handles the back action by swapping which panels under the object named "Canvas" are active,
 * based on GameStatus.CurrentScreen. It steps from the main menu to the exit panel, from level
 * selection to the main menu, and from paused back to the HUD with time running again. Every other
 * screen is left as it is.
 */
using UnityEngine;

public class CanvasStatus : MonoBehaviour {
    
    public static void GoBack()
    {
        if (GameStatus.CurrentScreen == GameScreen.Exit)
        {
            
        }

        // These are separate ifs checked in order, so a branch that changes CurrentScreen is seen
        // by the checks after it. Each target screen is tested earlier than its source (Exit
        // before MainMenu, MainMenu before LevelSelection, GamePlay before Paused), so one call
        // moves back exactly one step.
        if (GameStatus.CurrentScreen == GameScreen.MainMenu)
        {
            GameStatus.Get<Canvas>("Canvas").transform.Find(GameScreen.Exit).gameObject.SetActive(true);
            GameStatus.Get<Canvas>("Canvas").transform.Find(GameScreen.MainMenu).gameObject.SetActive(false);
            GameStatus.CurrentScreen = GameScreen.Exit;
        }

        if (GameStatus.CurrentScreen == GameScreen.LevelSelection)
        {
            GameStatus.Get<Canvas>("Canvas").transform.Find(GameScreen.MainMenu).gameObject.SetActive(true);
            GameStatus.Get<Canvas>("Canvas").transform.Find(GameScreen.LevelSelection).gameObject.SetActive(false);
            GameStatus.CurrentScreen = GameScreen.MainMenu;
        }

        if (GameStatus.CurrentScreen == GameScreen.Loading)
        {

        }

        if (GameStatus.CurrentScreen == GameScreen.GamePlay)
        {

        }

        if (GameStatus.CurrentScreen == GameScreen.Hud)
        {
            
        }

        if (GameStatus.CurrentScreen == GameScreen.GameOver)
        {
            
        }

        if (GameStatus.CurrentScreen == GameScreen.Paused)
        {
            GameStatus.Get<Canvas>("Canvas").transform.Find(GameScreen.Hud).gameObject.SetActive(true);
            GameStatus.Get<Canvas>("Canvas").transform.Find(GameScreen.Paused).gameObject.SetActive(false);
            // The screen is recorded as GamePlay rather than Hud, because GamePlay is the value
            // GameStatus.TogglePause tests to pause again.
            GameStatus.CurrentScreen = GameScreen.GamePlay;

            // Restoring timeScale and Started undoes GameStatus.Pause and re-enables input in
            // Player and Controller.
            Time.timeScale = 1;
            GameStatus.Started = true;
        }
    }
}
