/*
 * Provides on-screen touch controls for the object tagged "Player". The left half of the screen is
 * split into a left zone and a right zone. While GameStatus.Started is true, touches in a zone
 * move the player sideways and swap the button sprites between their on and off images. Jump adds
 * an upward force only when the Player component reports it is grounded.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour
{
    Rect RelevantArea;
    Rect LeftArea;
    Rect RightArea;
    
	// Use this for initialization
	void Start ()
    {
        // The areas are in screen pixels with the origin at the bottom left, matching touch
        // positions. For a 1920x1080 screen, RelevantArea is 960 wide, LeftArea covers x 0–480 and
        // RightArea covers x 480–960. Touches on the right half of the screen fall in neither
        // zone.
        RelevantArea = new Rect(0, 0, Screen.width / 2f, Screen.height);
        LeftArea     = new Rect(0, 0, RelevantArea.width / 2, RelevantArea.height);
	    RightArea    = new Rect(RelevantArea.width/2, 0, RelevantArea.width / 2, RelevantArea.height);
    }
	
	// Update is called once per frame
	public void Update ()
    {
        Movement();
	}

    public void Movement()
    {        

        if (GameStatus.Started)
        {
            if (Input.touchCount > 0)
            {               
                // The four sprites are loaded from Resources on every frame that has at least one
                // touch.
                Sprite LeftOnImage = Resources.Load<Sprite>("Dynamic/LeftButtonOn");
                Sprite LeftOffImage = Resources.Load<Sprite>("Dynamic/LeftButtonOff");
                Sprite RightOnImage = Resources.Load<Sprite>("Dynamic/RightButtonOn");
                Sprite RightOffImage = Resources.Load<Sprite>("Dynamic/RightButtonOff");

                // Each touch is handled on its own. If one finger is in each zone, both
                // translations apply and cancel out, and the touch processed last decides which
                // sprites are shown.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Vector2 touchPosition = Input.GetTouch(i).position;
                    Debug.Log(touchPosition);
                    if (LeftArea.Contains(touchPosition))
                    {
                        if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary)
                        {
                            // Translate uses local space, and scaling by deltaTime gives 2.5 units
                            // per second whatever the frame rate.
                            GameObject.FindWithTag("Player").transform.Translate(new Vector3(-2.5f * Time.deltaTime, 0, 0));
                            GameObject.Find("LeftButton").GetComponent<Image>().sprite = LeftOnImage;
                            GameObject.Find("RightButton").GetComponent<Image>().sprite = RightOffImage;

                        }
                        else if (Input.GetTouch(i).phase == TouchPhase.Canceled || Input.GetTouch(i).phase == TouchPhase.Ended)
                        {
                            // When a touch in this zone ends or is cancelled, both buttons return
                            // to their off sprites.
                            GameObject.Find("LeftButton").GetComponent<Image>().sprite = LeftOffImage;
                            GameObject.Find("RightButton").GetComponent<Image>().sprite = RightOffImage;
                        }

                    }

                    if (RightArea.Contains(touchPosition))
                    {
                        if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary)
                        {
                            GameObject.FindWithTag("Player").transform.Translate(new Vector3(2.5f * Time.deltaTime, 0, 0));
                            GameObject.Find("RightButton").GetComponent<Image>().sprite = RightOnImage;
                            GameObject.Find("LeftButton").GetComponent<Image>().sprite = LeftOffImage;
                        }
                        else if (Input.GetTouch(i).phase == TouchPhase.Canceled || Input.GetTouch(i).phase == TouchPhase.Ended)
                        {
                            GameObject.Find("RightButton").GetComponent<Image>().sprite = RightOffImage;
                            GameObject.Find("LeftButton").GetComponent<Image>().sprite = LeftOffImage;
                        }
                    }

                }
            }
        }   
    }

    /// <summary>
    /// This reads Player.IsGrounded, which Player.Update sets from its ground raycast. It needs an
    /// active object tagged "Player" that has both Player and Rigidbody2D components.
    /// </summary>
    public void Jump()
    {
        GameObject player = GameObject.FindWithTag("Player");
        Player ply = player.GetComponent<Player>();
        if (ply.IsGrounded == true)
        {
            // The force of 800 is larger than the 500 used by the keyboard jump in Player.
            GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 800));
        }
    }
}
