/*
 * Starts play and releases the brake as soon as it appears, then removes itself after 2 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Message_Go : MonoBehaviour {

	public GameObject 	message_Go;
	
	IEnumerator Start ()
	{
		Controller.canPlay = true;
		Player.braking = false;
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
}
