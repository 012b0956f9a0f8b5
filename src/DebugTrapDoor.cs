/*
 * Draws a debug panel with immediate-mode GUI: a password box, a button that clears all saved
 * PlayerPrefs, and a button that grants coins and every purchase and then reloads the current
 * scene through the loading screen. Both buttons act only when the typed text equals a fixed
 * string. DebugTrapDoorInit enables this component.
 */
using UnityEngine;

public class DebugTrapDoor : MonoBehaviour {

	private string password = "default";

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI ()
	{
		Password();

		DeletePlayerPrefs();

        GiveMoreMillionCoins();

	}

	void Password()
	{
		// TextField returns the edited text on each OnGUI call, so the field must be written back
		// to keep typed input.
		password = GUILayout.TextField (password);

		GUILayout.Space(2);

		GUILayout.Space(2);
	}

	void DeletePlayerPrefs()
	{
		if (GUILayout.Button ("Delete")) 
		{
			
			if(password=="DEBUG_PASSWORD_PLACEHOLDER")
			{
				
				PlayerPrefs.DeleteAll();
				
			}
		}
		
		
		GUILayout.Space (2);
	}

    void GiveMoreMillionCoins()
    {
        if (GUILayout.Button("Unlock"))
        {

            if (password == "DEBUG_PASSWORD_PLACEHOLDER")
            {


                Constants.purchases.AddCoins(100000);

                Constants.purchases.Buy_hasRemovedIAd();

                Constants.purchases.Buy_hasAllPlayerGrounds();

                Constants.purchases.Buy_hasMultiplayer();
                
                Constants.purchases.Buy_hasMarkerFacility();

                LoadingScreen.LoadLevel(Application.loadedLevelName);
                
            }



        }


        GUILayout.Space(2);
    }

}
