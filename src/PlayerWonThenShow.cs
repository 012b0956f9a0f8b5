/*
 * Result screen that plays a cheer and compares the local player's ID with
 * GameController.playerWhoWon. On a local win it shows the next button and the country name;
 * otherwise it shows the opponent name, with its own photo tint in each case. With no current
 * player ID it goes back to the main menu instead. Home and play-again load their scenes.
 */
using UnityEngine;
using System.IO;

public class PlayerWonThenShow : MonoBehaviour {
	
	public TextMesh playerNameText;
	public Renderer photoRenderer;
	public GameObject next;
	public AudioClip cheer;
	
	// Use this for initialization
	void Start ()
	{
		AudioSource.PlayClipAtPoint (cheer, Vector3.zero);
		
		string playerName = string.Empty;
		
		// Checked first because the comparison below reads playerID from it.
		if(MultiplayerCode.currentPlayerID == null)
		{
			LoadingScreen.LoadLevel("MainMenuScreen");			
			return;
		}
		if (MultiplayerCode.currentPlayerID.playerID == GameController.playerWhoWon)
		{
			next.SetActive (true);
			playerName = CountrySelection.name;
			photoRenderer.material.color = new Color (145.0f/255.0f,145.0f/255.0f,145.0f/255.0f,1);
		}
		else 
		{
			playerName = OpponentSelection.name;
			photoRenderer.material.color = new Color (54.0f/255.0f,124.0f/255.0f,107.0f/255.0f,1);
		}
		
		
		playerNameText.text = playerName;
	}
	
	// Update is called once per frame
	void Update () 
	{
		ButtonClickAnimation.ProcessInput (this);
	}
	
	#region Common actions
	void Action_Home()
	{
		LoadingScreen.LoadLevel("MainMenuScreen");
	}
	
	void Action_Playagain()
	{
		LoadingScreen.LoadLevel("PlayAgain");
	}
	
	void Share()
	{
		string filePath = Path.Combine(Application.persistentDataPath, "image.png");
        if (!File.Exists(filePath))
        {
            Debug.LogError("there is no screenshot avaialable at path: " + filePath);
            return;
        }
	}
	
	#endregion
}
