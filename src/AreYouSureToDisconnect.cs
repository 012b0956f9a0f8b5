/*
 * Confirmation dialog for leaving a multiplayer match. Start stores the static Instance and hides
 * the dialog, and Show reveals it. Yes disconnects, clears the disconnect flag and loads the main
 * menu.
 */
using UnityEngine;
public class AreYouSureToDisconnect : MonoBehaviour {
	
	public static AreYouSureToDisconnect Instance;
	
	// Use this for initialization
	void Start () {
	
		Instance = this;
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		StartScreen.ProcessInput(this);
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	#region Common actions
	
	void Action_Yes()
	{
		GameCenterMultiplayerBinding.disconnectFromMatch();
		// Cleared so that OpponentPlayerDisconnected, if it is in the next scene, does not report
		// this exit as the opponent leaving.
		OpponentPlayerDisconnected.isPlayerDisconnected = false;
		LoadingScreen.LoadLevel("MainMenuScreen");
	}
	
	void Action_No()
	{
		gameObject.SetActive(false);
	}
	#endregion
}
