/*
 * Drives the level-selection panel. Both methods reset GameVariables, pass the level name with 3
 * and 10 to SetGameParameters and set CurrentLevelIndex. SetCurrentLevel then locks or unlocks the
 * level button from a PlayerPrefs integer, while FirstLevel always shows "Mansion" unlocked at
 * index 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the level buttons
/// </summary>
public class LevelButtonClick : MonoBehaviour {

	/// <summary>
	/// Its Image is shown over a level whose PlayerPrefs value is 0.
	/// </summary>
	public GameObject LockedTexture;

	public GameObject LevelTexture;

	public GameObject Text;


	#region FUNCTIONS

	/// <summary>
	/// Sets the current level.
	/// </summary>
	/// <param name="levelName">Level name.</param>
	public void SetCurrentLevel(string levelName){

		Text.GetComponent<Text> ().text = levelName;
		GameVariables.Reset ();
		GameVariables.SetGameParameters (levelName, 3, 10);

		// A name not matched here keeps whatever index it has after Reset.
		if (levelName == "Forest") {
			
			GameVariables.CurrentLevelIndex = 1;			
		}

		if (levelName == "Water") {
			
			GameVariables.CurrentLevelIndex = 2;			
		}

		if (levelName == "Ice") {
			
			GameVariables.CurrentLevelIndex = 3;			
		}
		
		if (levelName == "Lava") {
			
			GameVariables.CurrentLevelIndex = 4;			
		}
		
		if (levelName == "Space") {
			
			GameVariables.CurrentLevelIndex = 5;			
		}

		// GetInt returns 0 for a missing key, so a level never stored counts as locked, and any
		// nonzero value unlocks it.
		int levelState = PlayerPrefs.GetInt (levelName);

		Sprite lockedSprite = Resources.Load<Sprite>(GameScreen.LevelSelection +"/Locked");
		Sprite levelSprite = Resources.Load<Sprite>(GameScreen.LevelSelection +"/"+levelName);

		Debug.Log (levelState);

		if (levelState == 0) {
			
			LevelTexture.GetComponent<Image>().sprite = levelSprite;
			
			// The sprite still shows, but the button can't be clicked.
			LevelTexture.GetComponent<Button>().enabled = false;

			LockedTexture.GetComponent<Image>().enabled = true;

		} else {

			LevelTexture.GetComponent<Image>().sprite = levelSprite;
			
			LevelTexture.GetComponent<Button>().enabled = true;

			LockedTexture.GetComponent<Image>().enabled = false;

		}

	}

	/// <summary>
	/// Displays the first level By default.
	/// </summary>
	public void FirstLevel(){

		Text.GetComponent<Text> ().text = "Mansion";
		GameVariables.Reset ();
		GameVariables.SetGameParameters ("Mansion", 3, 10);
			
		GameVariables.CurrentLevelIndex = 0;

		Sprite levelSprite = Resources.Load<Sprite>(GameScreen.LevelSelection+"/Mansion");
		
		LevelTexture.GetComponent<Image>().sprite = levelSprite;
		
		LevelTexture.GetComponent<Button>().enabled = true;

		LockedTexture.GetComponent<Image>().enabled = false;
	}

	#endregion
}
