using UnityEngine;

public class FPSMonitor : MonoBehaviour {

	void Start() {
		updateInterval = 0.5f;
		accum = 0f;
		frames = 0.0f;
		timeleft = updateInterval;  
	}
	
	// Update is called once per frame
	void Update() {
		timeleft -= Time.deltaTime;
		// Time.timeScale / deltaTime gives each frame's rate: at scale 1 and 0.02 s frames that is
		// 50. The readout is their average over 0.5 s.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
	
		if( timeleft <= 0.0 )
		{
			// Needs a TextMesh on this object.
			gameObject.GetComponent<TextMesh>().text ="FPS: " +(accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0.0f;
		}
	}

	float updateInterval ;
	float accum ; // FPS accumulated over the interval
	float frames; // Frames drawn over the interval
	float timeleft;
}
