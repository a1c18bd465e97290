/*
 * Reparents itself under the holder, destroys the previous selection and then takes its name, so
 * the next selection replaces it.
 */
using UnityEngine;

[System.Serializable]
public class Player_Moto_Selection : MonoBehaviour
{
	//Variable
	Transform parent;

	// Use this for initialization
	void Start ()
	{
		parent = GameObject.Find ("Player_Object_Holder").transform;
		transform.parent = parent.transform;
		Destroy(GameObject.Find("Player_Object_Selection"));
		transform.name = "Player_Object_Selection";
	}
}
