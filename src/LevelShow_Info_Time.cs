/*
 * Intro panel for Controller.time. It hides at Y -380 on Start, slides down to its configured
 * landscape Y while canPlay is false, and slides back to -380 once canPlay is true; the text is
 * refreshed every frame.
 */
using UnityEngine;

[System.Serializable]
public class LevelShow_Info_Time : MonoBehaviour {
	
	public float native_width  = 1920;
	public float native_height = 1080;
	
	public float xPositionPortrait = 1;
	public float yPositionPortrait = 1;
	public float xSizePortrait = 1;
	public float ySizePortrait = 1;
	
	public float xPositionLandScape = 1;
	public float yPositionLandScape = 1;
	public float xSizeLandScape = 1;
	public float ySizeLandScape = 1;
	
	public float startY;
	
	public GUISkin 		guiSkin;
	public GUIStyle 	style_1;
	public int			depth = 1;
	
	
	public string text;
	public float textCount;
	
	void OnGUI()
	{
		GUI.depth = depth;
	    GUI.skin = guiSkin;
	 
		
	    // Float ratios, for example 0.5 each at 960×540.
	    float rx = Screen.width / native_width; 
	    float ry = Screen.height / native_height;
		
	    GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1)); 
		
		if(Screen.width == 800 || Screen.orientation == ScreenOrientation.Landscape || Screen.orientation == ScreenOrientation.LandscapeLeft 
		|| Screen.orientation == ScreenOrientation.LandscapeRight)
		GUI.Box(new Rect(xPositionLandScape, yPositionLandScape, xSizeLandScape, ySizeLandScape), text , style_1);
		else GUI.Box(new Rect(xPositionPortrait, yPositionPortrait, xSizePortrait, ySizePortrait), text , style_1);
	}
	
	void Start()
	{
		// This must precede the overwrite below, or the target would be lost.
		startY = yPositionLandScape;
		yPositionLandScape = -380;
	}
	
	void Update () 
	{
		if(Controller.canPlay == false)
		{
			if(yPositionLandScape < startY)
			{
				// At 700 units per second, a startY of 320 is reached from -380 in 1 s.
				yPositionLandScape += 700 * Time.deltaTime;
			}
		}
		else if(yPositionLandScape > -380)
		{
			yPositionLandScape -= 700 * Time.deltaTime;
		}
		
		// F0 shows a whole number, so 59.6 displays as "60".
		text = Controller.time.ToString("F0");
	}
}
