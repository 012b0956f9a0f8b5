/*
 * Starts the main game. In multiplayer, only the peer with control tells all peers to load the
 * playground, hides its wait loader, re-enables input and loads MainGameScene. Single player loads
 * it directly, and a multiplayer peer without control does nothing here.
 */
using UnityEngine;

public class LoadingTemp : MonoBehaviour {

	// Use this for initialization
	void Start () {

        if (MultiplayerCode.isMultiplayer && MultiplayerCode.hasSuperControl)
        {
            GameCenterMultiplayerBinding.sendMessageToAllPeers(this.gameObject.name, "LoadLevelRemoteWithPlayGround","1",true);
            WaitingForOtherPlayer.Instance.HideWaitLoader();
            InputX.Enabled = true;
            LoadingScreen.LoadLevel("MainGameScene");
        }
        else if (!MultiplayerCode.isMultiplayer)
        { 
        
            LoadingScreen.LoadLevel("MainGameScene");
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
