using UnityEngine;

/// <summary>
/// Moves backward 10 units per second along world z, every frame.
/// </summary>
[System.Serializable]
public class SkidMark : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		//Move to back
		transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 10 * Time.deltaTime);
	}
}
