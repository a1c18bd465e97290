/*
 * SkidMark spawns a skid mark prefab at this position, parented to this object.
 */
using UnityEngine;

[System.Serializable]
public class SkidEmitter : MonoBehaviour {

	public GameObject skidMark;

	void SkidMark () {
		GameObject skid;
		skid =  (GameObject)Instantiate(skidMark);
		skid.transform.position = transform.position;
		skid.transform.parent = transform;
	}
}
