/*
 * Acts as a red ball that hurts the player on solid contact by sending "Die". When the player
 * enters its trigger instead, it bounces the player upward and plays a sound. It also spawns an
 * effect, destroys the Prefab object, and counts down the remaining balls while adding score.
 */
using UnityEngine;

public class RedBall : MonoBehaviour {

    public GameObject Prefab;
    public GameObject FlashBangEffect;

    void OnCollisionEnter2D(Collision2D surface)
    {
        if (surface.gameObject.tag == "Player")
        {
            surface.gameObject.SendMessage("Die");
        }
    }


    //If the ball collides with player
    void OnTriggerEnter2D(Collider2D surface)
    {
        if (surface.gameObject.tag == "Player")
        {
            // The upward force of 1200 is larger than both jump forces.
            GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().AddForce(new Vector2(0,1200));
            var ballDeath = GameObject.Find("BallDeath").GetComponent<AudioSource>();
            if (!ballDeath.isPlaying)
            {
                ballDeath.Play();
            }
            Instantiate(FlashBangEffect, Prefab.transform.position, Quaternion.identity);
            // This destroys the object in the Prefab field, which may not be this component's own
            // object.
            DestroyObject(Prefab);
            
            
            // This guard keeps the count from dropping below 0. Each ball adds 10 to the score,
            // and Player opens the door once the count reaches 0.
            if (GameVariables.TotalRedBalls > 0)
            {
                GameVariables.TotalRedBalls--;
                GameVariables.Score += 10;
            }
        }
    }
}
