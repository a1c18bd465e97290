/*
 * Enables play after 2 s, then removes its own object 2 s later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ready : MonoBehaviour {
	
	IEnumerator Start ()
	{
	    yield return new WaitForSeconds(2);
		Controller.canPlay = true;
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
}
