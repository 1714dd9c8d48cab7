/*
 * Runs the player for one level: keyboard movement and jumping, a ground raycast, HUD counters,
 * and detecting a pass or a fail. Touching a PassFactor trigger stores it in GameVariables, and
 * Update turns that into Pass. A DeathPath collision or a message from RedBall calls Die, and
 * lives reaching 0 leads to Fail. Both Pass and Fail set finished, after which every Update shows
 * the GameOver panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {

   private Rigidbody2D body;
   private bool isGrounded;
    
   private GameObject CueBallValue;
   private GameObject RedBallValue;
   private GameObject ScoreValue;

   private bool finished;
   public GameObject ManaRegeratorBlue;

   private float instrTime;
   private GameObject InstructionPanel;
    // Use this for initialization
    void Start () {

       // Transform.Find also reaches inactive children, so these HUD texts are cached here before
       // the HUD is hidden at the end of Start.
       CueBallValue = GameObject.Find("Canvas").transform.Find(GameScreen.Hud).transform.Find("CueBallValue").gameObject;
       RedBallValue = GameObject.Find("Canvas").transform.Find(GameScreen.Hud).transform.Find("RedBallValue").gameObject;
       ScoreValue   = GameObject.Find("Canvas").transform.Find(GameScreen.Hud).transform.Find("ScoreValue").gameObject;
        body = GetComponent<Rigidbody2D>();

        // Resume sets timeScale to 1 and Started to true, so the level runs even if the previous
        // scene ended paused or on game over. Resume also shows the Hud, which is then hidden
        // again below until the instructions time out.
        GameStatus.CurrentScreen = GameScreen.GamePlay;
        GameStatus.Resume();
        finished = false;

        // The door's particle texture is loaded from Resources at "Level/" plus the current level
        // name.
        GameObject.Find("MagicDoor").GetComponent<ParticleRenderer>().material.mainTexture = Resources.Load<Texture>("Level/" + GameVariables.CurrentLevel);

        GameStatus.UpdateVolume(GameStatus.Volume);

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Main Menu");
        }

        AdmobVNTIS._showBanner();
        AdmobVNTIS_Interstitial._showInterstitial();

        GameObject.Find("Canvas").transform.Find(GameScreen.Hud).gameObject.SetActive(false);
        // GameObject.Find returns only active objects, so InstructionPanel must be active when
        // Start runs.
        InstructionPanel = GameObject.Find("InstructionPanel");
	}

    public bool IsGrounded
    {
        get
        {
            return isGrounded;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (GameStatus.Started)
        {
            if (Input.GetKeyDown(KeyCode.Delete))
            {
                PlayerPrefs.DeleteAll();
                Debug.Log("Player Prefs Deleted!");
            }

            if (Input.GetKeyDown(KeyCode.C))
            {
                ScreenShot.Capture(2);
            }

            // The timer counts scaled time only while the game is started. The activeSelf check
            // means the HUD swap happens once, after 5 seconds.
            instrTime += Time.deltaTime;
            
            if (instrTime >= 5f && InstructionPanel.activeSelf) 
            {
				GameObject.Find("Canvas").transform.Find(GameScreen.Hud).gameObject.SetActive(true);
				InstructionPanel.SetActive(false);
            }

            
            // The HUD texts are rewritten every frame from the static GameVariables.
            CueBallValue.GetComponent<Text>().text = GameVariables.PlayerLife.ToString();
            RedBallValue.GetComponent<Text>().text = GameVariables.TotalRedBalls.ToString();
            ScoreValue.GetComponent<Text>().text   = GameVariables.Score.ToString();
            
            // Only the sign of the axis is used, so the speed is always 2 units per second.
            var moveHorizontal = Input.GetAxis("Horizontal");

            if (moveHorizontal > 0.0f)
            {
                transform.Translate(new Vector2(2f * Time.deltaTime, 0));
            }

            if (moveHorizontal < 0.0f)
            {
                transform.Translate(new Vector2(-2f * Time.deltaTime, 0));
            }

            // isGrounded here comes from the previous frame's raycast, because it is updated
            // further down.
            if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
            {
                body.AddForce(new Vector2(0f, 500));
            }
            
            Vector2 position = new Vector2(transform.position.x, transform.position.y - 0.5f);
            RaycastHit2D GroundCheck = Physics2D.Raycast(position, -transform.up);
            // distance is 0 when the ray starts inside a collider, and also in the empty result
            // returned when nothing is hit; both cases count as grounded.
            if (GroundCheck.distance <= 0.0f)
            {
                isGrounded = true;
            }
            else
            {
                isGrounded = false;
            }

            //Unlock the next level
            if (GameVariables.TotalRedBalls <= 0)
            {
                // Once no red balls remain, the door's particles and collider are turned on, and
                // this is repeated every frame.
                GameObject.Find("MagicDoor").GetComponent<ParticleRenderer>().enabled = true;
                GameObject.Find("MagicDoor").GetComponent<CircleCollider2D>().enabled = true;
            }

            //Pass        
            if (GameVariables.PassFactor != null)
            {
                // Pass sets Started to false, and this whole block is gated on Started, so the
                // index goes up once per pass. Clamping keeps it a valid LevelList index, so 5
                // becoming 6 is set back to 5.
                GameVariables.CurrentLevelIndex++;
                Debug.Log("Current Level Index" + GameVariables.CurrentLevelIndex);
                if (GameVariables.CurrentLevelIndex > 5)
                {
                    GameVariables.CurrentLevelIndex = 5;
                }

                Pass();

                AdmobVNTIS._showBanner();
                AdmobVNTIS_Interstitial._showInterstitial();
            }

            //Fail
            if (GameVariables.PlayerLife <= 0)
            {
                Fail();
                AdmobVNTIS._showBanner();
                AdmobVNTIS_Interstitial._showInterstitial();
            }
        }
        
        // This sits outside the Started check, so the GameOver screen and its title are reapplied
        // on every frame after Pass or Fail.
        if (finished)
        {
            GameStatus.SetScreen(GameScreen.GameOver);
            GameObject.Find("Canvas").transform.Find(GameScreen.GameOver).transform.Find("GameOverTitle").GetComponent<Text>().text = GameStatus.GameOverStatus;
            if (GameStatus.GameOverStatus == "Failed")
            {
                GameObject.Find("Canvas").transform.Find(GameScreen.GameOver).transform.Find("RestartButton").gameObject.SetActive(true);
            }
            
            if (GameStatus.GameOverStatus == "Passed")
            {
                GameObject.Find("Canvas").transform.Find(GameScreen.GameOver).transform.Find("NextButton").gameObject.SetActive(true);
                // This saves a PlayerPrefs key named after the level at the new index; for
                // example, index 1 stores the key "Forest" with the value 1.
                PlayerPrefs.SetInt(GameVariables.LevelList[GameVariables.CurrentLevelIndex], GameVariables.CurrentLevelIndex);
            }

        }
    }


    /// <summary>
    /// Lives are clamped at 0, and Update then sees 0 and calls Fail.
    /// </summary>
    public void Die()
    {
        ResetPlayer();
        GameVariables.PlayerLife--;

        if (GameVariables.PlayerLife <= 0)
        {
            GameVariables.PlayerLife = 0;
        }
        
    }

    public void ResetPlayer()
    {
        // The sound is only started when it isn't already playing, so repeated deaths don't
        // restart it.
        var resetPosition = GameObject.Find("ResetPosition").GetComponent<AudioSource>();
        if (!resetPosition.isPlaying)
        {
            resetPosition.Play();
        }

        transform.position = GameObject.Find("ResetPlayer").transform.position;

        Instantiate(ManaRegeratorBlue, transform.position, Quaternion.identity);
    }

    public void Fail()
    {
        GameStatus.GameOverStatus = "Failed";
        GameStatus.Started = false;
        finished = true;
    }
    
    public void Pass()
    {
        GameStatus.GameOverStatus = "Passed";
        GameStatus.Started = false;
        finished = true;
    }
    
    private void OnTriggerEnter2D(Collider2D surface)
    {
        if (surface.gameObject.tag == "PassFactor")
        {
            var levelEnd = GameObject.Find("LevelEnd").GetComponent<AudioSource>();
            if (!levelEnd.isPlaying)
            {
                levelEnd.Play();
            }

            // Only the object is recorded here; Update handles the pass on its next run.
            GameVariables.PassFactor = surface.gameObject;
        }
    }

    //For the spike or death 
    private void OnCollisionEnter2D(Collision2D surface)
    {
        // This is a solid collision, not a trigger; RedBall also reaches Die through SendMessage.
        if ( surface.gameObject.tag == "DeathPath")
        {
            Die();
        }
    }
    
}

public class PlayerAttributes
{
    // Units per seconds
    public static float MoveSpeed = 4.0f;
}
