/*
 * On pause, more than a second after start, it saves power-ball data and opens the pause screen
 * unless it is already shown. On both pause and resume it reapplies the sound setting to the
 * global volume.
 */
using UnityEngine;

public class PauseChecker : MonoBehaviour {
	float TimeStarted;
	void Start ()
	{
		TimeStarted = Time.time;
	}

	public PauseScreenHandle pauseScreen;
	
	void OnApplicationPause( bool pause )
	{
		
		AudioListener.volume = (Constants.isSoundOn) ? 1 : 0;
		if(Time.time - TimeStarted > 1 && pause)
		{
			Constants.purchases.SavePowerBallData();
			if(!pauseScreen.isActive)
			{
				if(Time.time != 0)
				pauseScreen.InitPause();
			}
			
		}
	}
}
