/*
 * Two-step level loading: LoadLevel stores the target name in a static and opens the scene named
 * LoadingScreen, whose Start begins loading the stored level asynchronously and whose Update
 * scales the loading bar on x by the operation's progress.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	static AsyncOperation loadingOperation;

	public Transform loadingBar;

	// This level name tells the loading scene which level to load...
	static string LevelToLoad ="MainMenuScreen";

	// Use this for initialization
	void Start ()
	{
        Screen.sleepTimeout = SleepTimeout.NeverSleep;	
		Time.timeScale = 1;
		
		// LevelToLoad stays MainMenuScreen when LoadLevel has not been called.
		loadingOperation = Application.LoadLevelAsync (LevelToLoad);

		// Check if device os is having an outrageous resolution...
		float newWidth = 700;

        if (Screen.width > newWidth)
		{
            // Keeps the aspect ratio while capping the width at 700: a 1400x2000 screen becomes
            // 700x1000 fullscreen.
            float height = ((float)Screen.height / Screen.width) * newWidth;
			
            Screen.SetResolution(Mathf.RoundToInt(newWidth), Mathf.RoundToInt(height), true, 30);
		}


	}




	
	// Update is called once per frame
	void Update () {

		ProcessProgress(loadingOperation.progress);

	}


	public static void LoadLevel(string levelName)
	{
		LevelToLoad = levelName;
		Application.LoadLevel("LoadingScreen");
	}

	void ProcessProgress(float progress)
	{
		loadingBar.localScale = new Vector3(progress, 1, 1);
	}
}
