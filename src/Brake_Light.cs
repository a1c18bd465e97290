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
		bool t = true;
		if (Player.braking == false)
			renderer.enabled= false;
		if(Player.braking == t)
			renderer.enabled= true;
	}
}
