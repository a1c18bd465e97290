/*
 * Adds 1000 to the score on start and disappears after 1.6 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Yeah_1000_Ok : MonoBehaviour {
	
	IEnumerator Start ()
	{
		Controller.score += 1000;
		yield return new WaitForSeconds(1.6F);
		Destroy(gameObject);
	}
}
