/*
 * Manages the rider model. On start it names itself Player_Object, finds the Player object and
 * plays its default animation. Each frame it tilts the body by one degree from the static
 * accelerating and braking flags. Crash acts only during live play: it stops the player audio,
 * spawns a crash effect, plays the fall animation, sets Controller.crashed and shows the score
 * table after one second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Player_Object : MonoBehaviour
{
    //Variable
    public AnimationClip playerFall;
    public AudioClip money;
    public AudioClip crashSound;
    public AudioClip fuel;
    public GameObject fuelController;
    public GameObject scoreTable;
    public GameObject player;

    //Effects
    public GameObject crashEffect;

		//Player Animation
		public float x;
		public GameObject body;

    // Use this for initialization
    void Start ()
    {
        transform.gameObject.name = "Player_Object";
        player = GameObject.Find ("Player");
        animation.Play ();
    }

    IEnumerator Crash ()
    {
        //Crash
        if (Controller.canPlay == true && Controller.crashed == false && Controller.timesUp == false && Controller.complete == false)
        {
            player.audio.Stop ();
            audio.PlayOneShot (crashSound);
            GameObject crashFX;
            crashFX = (GameObject)Instantiate (crashEffect);
            crashFX.transform.position = transform.parent.position;
            Vector3 position = crashFX.transform.position;
            // The effect sits at the parent's position, shifted one unit forward in z.
            position.z = transform.parent.position.z + 1;
            crashFX.transform.position = position;

            animation.Play (playerFall.name);
            Controller.crashed = true;

            yield return new WaitForSeconds(1);

            Instantiate (scoreTable);
        }
    }

    //Right Left Handling
    void Update ()
    {
        if (Player.accelerating == true)
        {
			body.transform.eulerAngles = new Vector3(-1, body.transform.eulerAngles.y, body.transform.eulerAngles.z);
        }
        // This runs after the accelerating check, so braking wins when both flags are true.
        if (Player.braking == true)
        {
			body.transform.eulerAngles = new Vector3(1, body.transform.eulerAngles.y, body.transform.eulerAngles.z);
        }
        
        if(Player.accelerating == false && Player.braking == false)
        {
			body.transform.eulerAngles = new Vector3(0, body.transform.eulerAngles.y, body.transform.eulerAngles.z);
        }
    }
}
