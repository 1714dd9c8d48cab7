using UnityEngine;
using Random = UnityEngine.Random;

public class BackgroundMusic : MonoBehaviour
{

	// Use this for initialization
    private float time = 0;
    private float length;
	/// <summary>
	/// The music restarts after a random pause; with the int overload of Random.Range the wait is a
	/// whole number from 5 to 24 seconds.
	/// </summary>
	void Start ()
	{
	    length = Random.Range(5, 25);
	}

	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
	    if (time > length)
	    {
	        GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().Play();
	        time = 0;
	        // A fresh random wait is drawn after each play, counted from when it starts.
	        length = Random.Range(5, 25);
	    }
	}
}
