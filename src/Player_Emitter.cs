/*
 * Spawns under this object the prefab for the chosen Controller.Player, counting from 1.
 */
using UnityEngine;

[System.Serializable]
public class Player_Emitter : MonoBehaviour
{

	public GameObject[] player;

	void Start () {
		GameObject obj =  (GameObject)Instantiate (player [Controller.Player - 1]);
		obj.transform.parent = transform;
	}
}
