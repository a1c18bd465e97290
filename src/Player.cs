/*
 * Drives the player bike. Each frame it steers sideways from device tilt, moves forward at
 * accelerateSpeed, adjusts the camera field of view and the audio pitch, and speeds up or slows
 * down from the static accelerating and braking flags, which other components also read or write.
 * The pickup and event handlers add score scaled by Controller.times and spawn message and star
 * effects. Most behaviour is gated on the shared Controller.crashed and Controller.canPlay flags.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour
{
    public float zRot = 0.0f;
    public float zRot2 = 0.0f;
    public bool turbo = false;
    public float turboSpeed = 20;
    public bool gameEnd = false;

    //Static Variables
    [System.NonSerialized]
    public static bool accelerating;
    public float accelerateSpeed = 10;
    public float maxSpeed = 40;
    [System.NonSerialized]
    public static bool braking;
    [System.NonSerialized]
    public static bool turnLeft;
    [System.NonSerialized]
    public static bool turnRight;

    //Audio
    public AudioClip scoreAudio;
    public AudioClip yeah;
    public AudioClip timeAudio;

    //Other Player Events
    public GameObject overTake;
    public AudioClip overTakeSound;

    //Player Object
    public GameObject player_Object;

    //Effects
    public GameObject starEffect;
    public GameObject magnet;

    //Messages
    public GameObject message_Score_S;
    public GameObject message_Score_M;
    public GameObject message_Score_G;
    public GameObject message_Time_Add;

    //Magnet Effects
    public GameObject magnetGUI;

    //Camera
    public Camera cameraObject;

    // Use this for initialization
    void Start ()
    {
        //Change Max Speeds
        if (Controller.Player == 1)
            maxSpeed = 40;
        // Each vehicle choice from 1 to 8 gets a slightly higher top speed, from 40 up to 44; any
        // other value keeps the serialized maxSpeed.
        if (Controller.Player == 2)
            maxSpeed = 40.5f;
        if (Controller.Player == 3)
            maxSpeed = 41;
        if (Controller.Player == 4)
            maxSpeed = 41.5f;
        if (Controller.Player == 5)
            maxSpeed = 42;
        if (Controller.Player == 6)
            maxSpeed = 42.5f;
        if (Controller.Player == 7)
            maxSpeed = 43;
        if (Controller.Player == 8)
            maxSpeed = 44;
        // Starts the attached audio source; Update later sets its pitch from speed and stops it
        // after a crash.
        audio.Play ();
		gameEnd = false;
		// Finds the object by its scene name, which Player_Object assigns to itself in its own
		// Start.
		player_Object = GameObject.Find("Player_Object");
    }

    void Coins()
    {
        // Score gains are multiplied by Controller.times; for example, 10 points at times 3 adds
        // 30.
        Controller.score += 10 * Controller.times;
        audio.PlayOneShot (scoreAudio);
        Instantiate (message_Score_S);

        //Star Effect
        GameObject star;
        star = (GameObject)Instantiate (starEffect);
        star.transform.position = transform.position;
        // Parenting the star effect to the player keeps it moving with the bike.
        star.transform.parent = transform;
    }

    void Coins_G ()
    {
        Controller.score += 100 * Controller.times;
        //sound
        audio.PlayOneShot(timeAudio);
        //Gui
        Instantiate(message_Score_G);

        //Star Effect
        GameObject star;
        star = (GameObject)Instantiate(starEffect);
        star.transform.position = transform.position;
        star.transform.parent = transform;
    }

    /// <summary>
    /// Only plays feedback here; it changes no score or shared state.
    /// </summary>
    void Magnet()
    {
        //sound
        audio.PlayOneShot(timeAudio);
        //Gui
        Instantiate(magnetGUI);
        
        
        //Star Effect
        GameObject star;
        star = (GameObject)Instantiate(starEffect);
        star.transform.position = transform.position;
        star.transform.parent = transform;
    }

    void TimeAdd ()
    {
        // Adds one to the shared Timer.time value.
        Timer.time += 1;
        //sound
        audio.PlayOneShot(timeAudio);
        //Gui
        Instantiate(message_Time_Add);

        //Star Effect
        GameObject star;
        star = (GameObject)Instantiate(starEffect);
        star.transform.position = transform.position;
        star.transform.parent = transform;
    }

    void OverTake ()
    {
        Instantiate (message_Score_S);
        audio.PlayOneShot (overTakeSound);
        Controller.score += 100 * Controller.times;
    }

    void CriminalKilled()
    {
        Instantiate(message_Score_G);
        audio.PlayOneShot(yeah);
        Controller.score += 1000 * Controller.times;
        // Lowers the shared count that Criminal_Counter polls; once it falls below one, that
        // component starts its finish sequence.
        Controller.criminals -= 1;
    }

    // Update is called once per frame
    void Update ()
    {
        // On the four-lane road, keeps x between about -3.32 and 1.88, snapping back 0.02 inside
        // whichever edge was crossed.
        if (Controller.crashed == false && Controller.canPlay == true && Controller.lanes == 4)
        {
            //Right Side
            if (transform.position.x >= 1.88f)
            {
                transform.position = new Vector3 (1.86f, transform.position.y, transform.position.z);
            }

            // Left Side
            if (transform.position.x <= -3.32f)
            {
                transform.position = new Vector3 (-3.30f, transform.position.y, transform.position.z);
            }
        }

        // Sideways speed is the accelerometer x reading times 15 units per second; for example, a
        // tilt of 0.5 moves 7.5 units per second.
        if( Controller.crashed == false && Controller.canPlay == true)
        {
            //Player Movement
            transform.position = new Vector3 (transform.position.x + Input.acceleration.x * Time.deltaTime * 15, transform.position.y, transform.position.z);
            float desZRot;
            // The target lean is -90 degrees per unit of tilt. zRot eases toward it at a rate of 5
            // per second, and only a quarter of it is applied, as a yaw about Y.
            desZRot = -Input.acceleration.x * 90.0f;
            zRot = Mathf.Lerp(zRot, desZRot, Time.deltaTime * 5.0f);
            transform.rotation = Quaternion.Euler(new Vector3(0, -zRot/4, 0));
        }
        //FOV
        if (accelerating == true && Controller.crashed == false )
        {
            // While accelerating, the view widens by 20 degrees per second up to 70; otherwise it
            // narrows back to 60 at 10 per second.
            if (cameraObject.fieldOfView >= 70)
            {
            }
            else
                cameraObject.fieldOfView = cameraObject.fieldOfView + 20 * Time.deltaTime;
        }
        else
        {
            if (Controller.crashed == false)
            {
                if (cameraObject.fieldOfView <= 60)
                {
                }
                else
                    cameraObject.fieldOfView = cameraObject.fieldOfView - 10 * Time.deltaTime;
            }
        }
        if (Controller.crashed == true)
        {
            // After a crash the view zooms in quickly, at 200 degrees per second, down to 30.
            if (cameraObject.fieldOfView <= 30)
            {
            }
            else
                cameraObject.fieldOfView = cameraObject.fieldOfView - 200 * Time.deltaTime;
        }

        // Controller.speed is published before the acceleration check, so the maxSpeed test below
        // uses this frame's starting speed.
        if (Controller.crashed == false)
        {
            //Forward Movement
            Controller.speed = accelerateSpeed;
            // Moves forward by accelerateSpeed per second; the next line sets the pitch to speed
            // over 40, for example 1.0 at 40.
            transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + accelerateSpeed * Time.deltaTime);
            //pitch
            audio.pitch = accelerateSpeed/40;
            //Accelerateing
            if (accelerating == true && (braking != true) && (Controller.speed <= maxSpeed))
            {
                // Gains 30 per second while at or below maxSpeed. The check comes before the gain,
                // so speed can pass maxSpeed by one frame's increase.
                accelerateSpeed = accelerateSpeed + 30 * Time.deltaTime;
            }
            //Going Down
            if (accelerating == false && (braking != true) && (accelerateSpeed > 10))
            {
                // Coasting loses 2 per second and stops once speed is 10 or less.
                accelerateSpeed = accelerateSpeed - 2 * Time.deltaTime;
            }
        }
        //Brake
        if (braking == true || (Controller.timesUp == true))
        {
            // Braking or running out of time removes 60 per second while speed is above 2; this
            // branch runs even after a crash.
            if(accelerateSpeed > 2)
                accelerateSpeed = accelerateSpeed - 60 * Time.deltaTime;
            if (audio.pitch >= 1)
            {
                // Pitch drops 0.6 per second, but only while it is 1 or more. While not crashed,
                // the speed-based pitch set above overwrites it each frame.
                audio.pitch = audio.pitch - 0.6f * Time.deltaTime;
            }
        }

        //Audio Stop
        if (Controller.crashed == true)
            audio.Stop ();
    }
}
