/*
 * One static time value, printed by Host.Show.
 */
using UnityEngine;

[System.Serializable]
public class Timer : MonoBehaviour
{
    //Static Variables
    public static float time;
}
