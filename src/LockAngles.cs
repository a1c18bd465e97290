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
		int x = 0;
		transform.eulerAngles = new Vector3(x, transform.eulerAngles.y, transform.eulerAngles.z);

		int y = 0;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, y, transform.eulerAngles.z);

		int z = 0;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, z);
	}
}
