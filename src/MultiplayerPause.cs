/*
 * Pause overlay whose state is its GameObject's activity. Show freezes time and saves power ball
 * data only when not already active, and Hide sets timeScale back to 1.
 */
using UnityEngine;

public class MultiplayerPause : MonoBehaviour {
	public Camera guiCamera;
	
	public bool isActive {
		get {  return this.gameObject.activeInHierarchy; }
	}
	
	public void Show ()
	{
		if (!isActive)
		{
			this.gameObject.SetActive(true);
			Time.timeScale = 0;
			
			// save power ball data
			Constants.purchases.SavePowerBallData();
		}
	}
	
	public void Hide ()
	{
		this.gameObject.SetActive (false);
		Time.timeScale = 1;
	}
}
