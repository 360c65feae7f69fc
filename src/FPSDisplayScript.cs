/*
 * Counts frames over windows of about one second of Time.time and draws the last count as a label;
 * DontDestroyOnLoad keeps it across scene loads.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {
	
	float timeA;
	public int fps;
	public int lastFPS;
	public GUIStyle textStyle;

	void Start () {
		timeA = Time.time;
		DontDestroyOnLoad (this);
	}
	
	
	void Update () {
		if(Time.time - timeA <= 1)
			fps += 1;
		else {
			// The frame that closes the window is added to the count.
			lastFPS = fps + 1;
			timeA = Time.time;
			fps = 0;
		}
		
	}
	void OnGUI () {
		GUI.Label(new Rect(380,5,100,100), "" + lastFPS, textStyle);
	}
}
