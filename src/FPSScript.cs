using UnityEngine;

public class FPSScript : MonoBehaviour {

	float updateInterval = 0.5f;
	float accum = 0; // FPS accumulated over the interval
	int frames = 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval

	void Start()
	{
		timeleft = updateInterval;
	}
	
	void Update()
	{
		// No time passes while the game is paused (time scale zero), so there is no frame rate to add.
		if( Time.deltaTime <= 0.0f )
			return;
		timeleft -= Time.deltaTime;
		// Adds instant frame rate scaled by timeScale; for example deltaTime 0.02 at timeScale 1
		// adds 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0  )
		{
			// display two fractional digits (f2 format)
			GetComponent<GUIText>().material.color = Color.green;
			GetComponent<GUIText>().text = "" + (accum/frames).ToString("f2") + "fps";
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
