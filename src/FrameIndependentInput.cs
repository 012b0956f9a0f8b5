/*
 * Prints real time at most 20 times a second, checked from FixedUpdate, and requests a 60 fps
 * frame rate.
 */
using UnityEngine;

public class FrameIndependentInput : MonoBehaviour {

	private float   TPS                   =   50.0f;	
	private float   TimeSinceLastInput;	
	private float   inverseTPS;
		
	 void Start ( )
	 { 
		TPS                     =   20;
		Application.targetFrameRate =   60;	
		inverseTPS              =   1/TPS;
	}
	void FixedUpdate()
	{
		Process();		
	}
	void Update () {
	}
	void TimeUpdate()
	{
		print("Real Time : "+Time.realtimeSinceStartup);
	}
	void Process()
	{
		float   t   =   Time.realtimeSinceStartup;
		// Real time ignores time scale. The 0.05 s spacing is only a minimum, because it is
		// checked on fixed steps.
		if(t-TimeSinceLastInput>=inverseTPS)
		{
		  	TimeSinceLastInput  =   t;
			TimeUpdate();
		}
	}
}
