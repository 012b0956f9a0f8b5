/*
 * Title screen whose static ProcessInput is the shared input entry that each menu screen here
 * calls from Update. It forwards the calling screen to ButtonClickAnimation. Escape quits the
 * application. The other actions switch to LevelUp or the shop, open an external page, or toggle
 * sound.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour {

	public static Collider objectHitted;
	
	// Use this for initialization
	void  Start (){}
	
	public GameObject SoundOn;
	public GameObject SoundOff;
	
	// Update is called once per frame
	void Update () 
	{
		// While Escape is held, no button input is processed that frame.
		if(InputX.GetKey (KeyCode.Escape))
		{
			//quit
			 Application.Quit();
		}
		else
			ProcessInput (this);
	}
	
	public static void ProcessInput (MonoBehaviour reference)
	{		
		ButtonClickAnimation.ProcessInput(reference);
	}	
	
	#region Common actions
	void Action_GameCenterBtn()
	{
	}
	
	void Action_More()
	{
		Application.OpenURL ("http://www.amazon.com/s/ref=nb_sb_noss?url=search-alias%3Dmobile-apps&field-keywords=eltetix");
	}
	void Action_Play()
	{		
		_AllScreenManager.Instance.SetScreen (_AllScreenManager.ScreenType.LevelUp);
 	}
	void Action_Shop()
	{		
		_AllScreenManager.Instance.SetScreen (_AllScreenManager.ScreenType.ShopScreen);
 	}
	void OnEnable()
	{
		SoundOn.SetActive(Constants.isSoundOn);
		SoundOff.SetActive(!Constants.isSoundOn);
	}
	void Action_Sound_Off()
	{
		// Both sound buttons run the same toggle, and only the icon matching the new state stays
		// visible.
		Constants.isSoundOn = !Constants.isSoundOn;
		SoundOn.SetActive(Constants.isSoundOn);
		SoundOff.SetActive(!Constants.isSoundOn);
		
		AudioListener.volume = Constants.isSoundOn == true ? 1 : 0;
	}
	void Action_Sound_On()
	{
		Constants.isSoundOn = !Constants.isSoundOn;
		SoundOn.SetActive(Constants.isSoundOn);
		SoundOff.SetActive(!Constants.isSoundOn);
		
		AudioListener.volume = Constants.isSoundOn == true ? 1 : 0;
	}
	#endregion
}
