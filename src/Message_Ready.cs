/*
 * Waits 4 s, then spawns the message_Go prefab and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Message_Ready : MonoBehaviour {

	public GameObject 	message_Go;
	
	IEnumerator Start ()
	{
	    yield return new WaitForSeconds(4);
		Instantiate(message_Go);
		Destroy(gameObject);
	}
}
