/*
 * Seeds Controller.criminals from the inspector value, then polls each frame until that shared
 * count drops below one and runs a timed finish sequence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Criminal_Counter : MonoBehaviour
{

    //Variable
    public bool complete;
    public int criminals = 1;
    public GameObject message_Complete;
    public GameObject scoreTable;

	// Use this for initialization
	void Start ()
    {
        Controller.criminals = criminals;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if ((complete == false)  && (Controller.criminals < 1))
        {
            Controller.complete = true;
            // The local flag keeps Update from starting the coroutine again on later frames.
            complete = true;
            StartCoroutine(Complete());
        }
	}
    IEnumerator Complete()
    {
        yield return new WaitForSeconds(1);
        if(Controller.crashed==false)
            Instantiate(message_Complete);
        // After four more seconds play stops; both popups are skipped if a crash happened during
        // the wait.
        yield return new WaitForSeconds(4);
        Controller.canPlay = false;
        Player.accelerating = false;
        if(Controller.crashed==false)
            Instantiate(scoreTable);
    }
}
