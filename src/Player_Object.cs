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
        bool t = true;
        if (Controller.canPlay == t && Controller.crashed == false && Controller.timesUp == false && Controller.complete == false)
        {
            player.audio.Stop ();
            audio.PlayOneShot (crashSound);
            GameObject crashFX;
            crashFX = (GameObject)Instantiate (crashEffect);
            crashFX.transform.position = transform.parent.position;
            float x;
            float y = x = transform.parent.position.z + 1;
            Vector3 d;
            Vector3 z = d = crashFX.transform.position;
            float w;
            z.z = w = y;
            crashFX.transform.position = d = z;

            animation.Play (playerFall.name);
            Controller.crashed = true;

            yield return new WaitForSeconds(1);

            Instantiate (scoreTable);
        }
    }

    //Right Left Handling
    void Update ()
    {
        bool t = true;
        if (Player.accelerating == t)
        {
			int acc = -1;
			body.transform.eulerAngles = new Vector3(acc, body.transform.eulerAngles.y, body.transform.eulerAngles.z);
        }
        if (Player.braking == t)
        {
			int acc = 1;
			body.transform.eulerAngles = new Vector3(acc, body.transform.eulerAngles.y, body.transform.eulerAngles.z);
        }
        
        if(Player.accelerating == false && Player.braking == false)
        {
			int acc = 0;
			body.transform.eulerAngles = new Vector3(acc, body.transform.eulerAngles.y, body.transform.eulerAngles.z);
        }
    }
}
