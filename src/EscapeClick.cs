using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages game's mainmenu and actions on mainmenu
/// </summary>
public class EscapeClick : MonoBehaviour {

	/// <summary>
	/// Unity function of start is called once the game is executed
	/// </summary>
	void Start () {

		// This makes the sound button sprite and the background music match the stored volume flag
		// each time the scene starts.
		GameStatus.UpdateVolume (GameStatus.Volume);

		if (GameStatus.IsVolumeOn) {

			string onStateSprite = "SoundButtonOn";
			
			Sprite onSprite = Resources.Load<Sprite> ("MainMenuPanel/" + onStateSprite);
			GameObject.Find ("SoundButton").GetComponent<Image> ().sprite = onSprite;

			AudioSource audio = GameObject.Find ("Background").GetComponent<AudioSource> ();
			
			if (!audio.isPlaying) {	
				
				audio.Play ();
			}

		} else {

			string offStateSprite = "SoundButtonOff";

			Sprite offSprite = Resources.Load<Sprite> ("MainMenuPanel/" + offStateSprite);
			GameObject.Find ("SoundButton").GetComponent<Image> ().sprite = offSprite;
		}
		
		// The visible panel follows GameStatus.CurrentScreen. ButtonScript sets it before loading
		// MainMenu, so a return from a level can land on level selection.
		if (GameStatus.CurrentScreen == GameScreen.MainMenu) {

			GameObject.Find("Canvas").transform.Find(GameScreen.MainMenu).gameObject.SetActive(true);
		}

		if (GameStatus.CurrentScreen == GameScreen.LevelSelection) {

			GameObject.Find("Canvas").transform.Find(GameScreen.MainMenu).gameObject.SetActive(false);

			GameObject.Find("Canvas").transform.Find(GameScreen.LevelSelection).gameObject.SetActive(true);
		}



	}

	/// <summary>
	/// Unity Update function which is called every single frame
	/// </summary>
	void Update () {
		
		// Escape also receives the device back key. Each press plays the click sound, then goes
		// back one screen.
		if (Input.GetKeyDown(KeyCode.Escape)) {

			AudioSource audio = GameObject.Find ("Main Camera").GetComponent<AudioSource> ();
			
			if (!audio.isPlaying) {
				
				audio.Play ();
			}

			
			GameStatus.GoBack();
		}
	}
}
