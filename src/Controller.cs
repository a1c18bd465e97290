/*
 * Static game state shared by the scripts, the host and the tests; Host.Show prints every field,
 * and each test resets them.
 */
using UnityEngine;

[System.Serializable]
public class Controller : MonoBehaviour
{
    //Static Variables
    public static int Player = 1;
    public static int level;
    public static int lanes;
    public static int time;
    public static int criminals;
    public static int score;
    public static int times = 1;
    public static float speed;
    public static float distance;
    public static float highSpeed;
    public static bool canPlay;
    public static bool crashed;
    public static bool complete;
    public static bool timesUp;
}
