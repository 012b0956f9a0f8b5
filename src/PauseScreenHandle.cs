/*
 * Pause menu driven by raycasts from guiCamera. InitPause hides the pause button, shows this menu,
 * freezes time and syncs the two sound icons with Constants.isSoundOn. In Update a press on the
 * collider named Back resumes play, and Home unfreezes time and loads the main menu. Either sound
 * icon flips isSoundOn and sets AudioListener volume to 1 or 0. HidePause brings the pause button
 * back one second after resuming.
 */
using UnityEngine;

public class PauseScreenHandle : MonoBehaviour
{
	public Camera guiCamera;
	public GameObject pauseButton;
	
	public PauseChecker pauseChecker;
	
	public GameObject SoundOn;
	public GameObject SoundOff;
	
	public bool isActive {
		get {  return this.gameObject.activeInHierarchy; }
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (InputX.GetMouseButtonDown (0))
		{
			// Only colliders within 100 units of the GUI camera count, and the hit collider's
			// object name picks the action.
			Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, 100.0f))
			{
				string buttonName = hit.collider.name;
				if (buttonName == "Back")
				{
					HidePause ();					
				}
				else if(buttonName == "Home")
				{
					// Time must be unfrozen before loading, because InitPause set timeScale to 0.
					Time.timeScale = 1;
					LoadingScreen.LoadLevel("MainMenuScreen");
				}
				else if(buttonName == "SoundOff")
				{
					Constants.isSoundOn = !Constants.isSoundOn;
					SoundOn.SetActive(Constants.isSoundOn);
					SoundOff.SetActive(!Constants.isSoundOn);
					
					AudioListener.volume = Constants.isSoundOn == true ? 1 : 0;
				}
				else if(buttonName == "SoundOn")
				{
					Constants.isSoundOn = !Constants.isSoundOn;
					SoundOn.SetActive(Constants.isSoundOn);
					SoundOff.SetActive(!Constants.isSoundOn);
					
					AudioListener.volume = Constants.isSoundOn == true ? 1 : 0;
				}
			}
		}
	}
	
	public void InitPause()
	{
		pauseButton.SetActive(false);
		
		this.gameObject.SetActive(true);
		Time.timeScale = 0;
		
		SoundOn.SetActive(Constants.isSoundOn);
		SoundOff.SetActive(!Constants.isSoundOn);
		
		AudioListener.volume = Constants.isSoundOn == true ? 1 : 0;
	}
	
	public void HidePause()
	{
		Time.timeScale = 1;
		this.gameObject.SetActive (false);
		// timeScale is set back to 1 first, because Invoke counts scaled time.
		Invoke("EnablePauseButton",1);
	}
	
	void EnablePauseButton()
	{
		pauseButton.SetActive(true);
	}
	
	void Action_SoundOff()
	{
	}
	
	void Action_SoundOn()
	{
	}
}
