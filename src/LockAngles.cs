using UnityEngine;

/// <summary>
/// Attach to a game object and set static angles 
/// </summary>
[System.Serializable]
public class LockAngles : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Zeroing each axis in turn leaves every Euler angle at zero each frame, so only position
		// changes survive.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);

		transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);

		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
	}
}
