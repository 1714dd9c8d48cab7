using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Manages most of button clicks in the game
/// </summary>
public class ButtonScript : MonoBehaviour {

	AsyncOperation async;
	bool loadStarted = false;
	float time=0f;
	float percentage =0f;

	/// <summary>
	/// Unity Update method.
	/// This function is called every single frame
	/// </summary>
	void Update () {

		GameObject loadingTexture = GameObject.Find("LoadingTexture");
		if (loadingTexture != null) {
			
			if (loadingTexture.activeSelf) {
				
				// This resets timeScale to 1 only while the loading texture shows, so a pause in
				// play holds. The spin and the progress below are scaled by Time.deltaTime, which
				// is zero when timeScale is zero.
				Time.timeScale = 1;
				
				time += Time.deltaTime;
				
				// The rotation step is the total elapsed time, so the spin speeds up. After 2
				// seconds the texture turns about 2 degrees per frame.
				loadingTexture.transform.Rotate (new Vector3 (0, 0, time));
				
				if (!loadStarted) {
					
					// The loadStarted flag makes the async scene load start only once per
					// component instance.
					StartCoroutine (BeginLoading (GameVariables.CurrentLevel));
					
					loadStarted = true;
				}
				
				if (loadStarted) {
					
					if (percentage < 100) {
						
						// Progress is not the real load progress. It rises 5 to 30 points per
						// second, so reaching 100 takes roughly 3.3 to 20 seconds.
						percentage = percentage + (Random.Range (5f, 30f) * Time.deltaTime);
						
					} else {
						percentage = 100;
					}
					
					// A new EndLoading coroutine starts every frame. Each one checks progress
					// after 0.4 seconds, so the scene activates about 0.4 seconds after progress
					// reaches 100.
					StartCoroutine (EndLoading ());
				}
			}
		}
	}

	/// <summary>
	/// Called when [Play button] is clicked.
	/// </summary>
	public void PlayButton() {
		
		ClickSound ();
		
		GameStatus.SetScreen (GameScreen.LevelSelection);
	}

	#region FUNCTIONS

	/// <summary>
	/// Called when [Sound button] is clicked.
	/// </summary>
	public void SoundButton(){
		
		string onStateSprite = "SoundButtonOn";
		string offStateSprite = "SoundButtonOff";
		
		Sprite currentSprite = GameObject.Find ("SoundButton").GetComponent<Image> ().sprite;
		Sprite onSprite = Resources.Load<Sprite> ("MainMenuPanel/" + onStateSprite);
		Sprite offSprite = Resources.Load<Sprite> ("MainMenuPanel/" + offStateSprite);
		// The on or off state is read from the current sprite's name. A sprite with any other name
		// leaves the sound unchanged.
		if (currentSprite.name == onStateSprite) {
			
			// The click plays before muting. Turning sound on plays no click and restarts the
			// background music instead.
			ClickSound ();
			
			GameObject.Find ("SoundButton").GetComponent<Image> ().sprite = offSprite;
			
			GameStatus.Volume = 0;
			
			GameStatus.UpdateVolume (0);
			
			GameStatus.IsVolumeOn = false;
			
		} else if (currentSprite.name == offStateSprite) {
			
			GameObject.Find ("SoundButton").GetComponent<Image> ().sprite = onSprite;
			
			GameStatus.Volume = 1;
			
			GameStatus.UpdateVolume (1);
			
			GameStatus.IsVolumeOn = true;
			
			AudioSource audio = GameObject.Find ("Background").GetComponent<AudioSource> ();
			
			if (!audio.isPlaying) {
				
				audio.Play ();
			}
		}
	}

	/// <summary>
	/// Called when [Detail Texture] is clicked.
	/// </summary>
	public void DetailTexture(){
		
		ClickSound ();
		
		GameStatus.SetScreen (GameScreen.Loading);
	}

	/// <summary>
	/// Called when [Click] control and their coroutine.
	/// </summary>
	public void Click(string control){
		// The coroutine is started by name so the string argument is passed to SwitchScreen.
		StartCoroutine("SwitchScreen", control);
	}

	/// <summary>
	/// Called when Player is jumping.
	/// </summary>
	public void Jump(){

		GameObject player = GameObject.FindWithTag ("Player");

		Player playerScript = player.GetComponent<Player> ();
		
		if(playerScript.IsGrounded){
			
			// The force is added only while the player is grounded, so presses in mid-air do
			// nothing.
			GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().AddForce(new Vector2(0f,800f));
		}
	}

	/// <summary>
	/// Called when player is clicked any button and to play the click sound
	/// </summary>
	public void ClickSound(){
		

		AudioSource audio = GameObject.Find ("Main Camera").GetComponent<AudioSource> ();
		
		if (!audio.isPlaying) {
			
			audio.Play ();
		}

	}

	/// <summary>
	/// Waiting game to load level and transfer to game loop
	/// </summary>
	/// <returns>The loading.</returns>
	/// <param name="levelName">Level name.</param>
	IEnumerator BeginLoading(string levelName)
	{
		async = Application.LoadLevelAsync(levelName);
		// This stops the scene from activating until EndLoading sees progress at 100.
		async.allowSceneActivation = false;
		
		yield return async;
	}

	/// <summary>
	/// Activates the loaded level once the loading percentage has reached 100
	/// </summary>
	/// <returns>The loading.</returns>
	IEnumerator EndLoading()
	{
		yield return new WaitForSeconds (0.1f);
		
		yield return new WaitForSeconds (0.3f);
		
		if (async != null && percentage >= 100) {
			
			async.allowSceneActivation = true;
		}
	}

	/// <summary>
	/// Coroutines to handle exact screen based on buton that is clicked
	/// </summary>
	/// <returns>The screen.</returns>
	/// <param name="control">Control.</param>
	IEnumerator SwitchScreen(string control){

		string onStateSprite = control + "On";
		string offStateSprite = control + "Off";
		
		Sprite onSprite = Resources.Load<Sprite> ("Dynamic/" + onStateSprite);
		Sprite offSprite = Resources.Load<Sprite> ("Dynamic/" + offStateSprite);
		// The pressed sprite shows for 0.3 seconds, then the released one. The action runs 0.1
		// seconds later, so the press is visible first.
		GameObject.Find(control).GetComponent<Image>().sprite = onSprite;


		if (control == "YesButton") {
			
			ClickSound ();
		}
		if (control == "NoButton") {
			
			ClickSound ();
		}
		if (control == "RateButton") {
			
			ClickSound ();
		}
		if (control == "MoreButton") {
			
			ClickSound ();
		}
		if (control == "PauseButton") {
			
			ClickSound ();
		}
		if (control == "ResumeButton") {
			
			ClickSound ();
		}
		if (control == "RestartButton") {
			
			ClickSound ();
		}
		if (control == "MenuButton") {
			
			ClickSound ();
		}
		if (control == "NextButton") {
			
			ClickSound ();
		}
		
		// WaitForSeconds uses scaled time. If it stayed paused at timeScale 0, the waits below
		// would never finish.
		Time.timeScale = 1;
		yield return new WaitForSeconds (0.3f);
		GameObject.Find(control).GetComponent<Image>().sprite = offSprite;
		
		yield return new WaitForSeconds (0.1f);
		if (control == "YesButton") {
			
			Application.Quit();
		} else if (control == "NoButton") {
			GameStatus.SetScreen (GameScreen.MainMenu);
		}
		
		else if (control == "RateButton") {
			Application.OpenURL(string.Empty);
		}
		
		else if (control=="MoreButton"){
			
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Publisher&hl=en");
		}
		
		else if (control=="PauseButton"){
			GameStatus.Pause();
		} else if (control == "ResumeButton") {
			
			GameStatus.Resume ();
		}
		
		else if (control=="RestartButton"){
			
			GameVariables.RestartLevel ();
		}
		
		else if (control=="MenuButton"){
			
			GameStatus.CurrentScreen = GameScreen.MainMenu;
			
			Application.LoadLevel ("MainMenu");
		}
		
		else if (control=="NextButton"){
			
			// CurrentScreen is set before MainMenu reloads, so EscapeClick.Start opens level
			// selection instead of the main menu.
			GameStatus.CurrentScreen = GameScreen.LevelSelection;
			
			Application.LoadLevel ("MainMenu");
		}
	}

	#endregion
}
