/*
 * Spawns the showAds prefab, then after 4 s restores full audio volume and loads the MainMenu
 * scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Loading_Home : MonoBehaviour {
	
	public GameObject 	showAds;
	
	IEnumerator Start ()
	{
		Instantiate(showAds);
		yield return new WaitForSeconds(4);
		AudioListener.volume = 1;
		Application.LoadLevel("MainMenu");
	}
}
