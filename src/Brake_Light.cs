/*
 * Shows this renderer only while the static Player.braking flag is true.
 */
using UnityEngine;

[System.Serializable]
public class Brake_Light : MonoBehaviour
{
	void Start()
	{
		Player.braking = false;
	}

	void Update()
	{
		if (Player.braking == false)
			renderer.enabled= false;
		if(Player.braking == true)
			renderer.enabled= true;
	}
}
