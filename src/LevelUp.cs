/*
 * Screen shown before ground selection. Next stores the chosen country name as the local player's
 * name and gives a computer opponent a name in single player. It then moves to GroundSelection,
 * and in multiplayer it announces readiness and may show the waiting loader.
 */
using UnityEngine;

public class LevelUp : MonoBehaviour {
	
	public static LevelUp Instance;
	
	public Material MainPlayerMaterial;
	public Material OpponentPlayerMaterial;
	public TextMesh mainPlayerText;
	public TextMesh oppPlayerText;
	
	void OnEnable ()
	{
		
	}
	
	// Use this for initialization
	void Start () {
		Instance = this;
	}
	
	
	// Update is called once per frame
	void Update () {
		StartScreen.ProcessInput (this);
	}
	
	#region Common actions
	
	void Action_Back()
	{		
		_AllScreenManager.Instance.SetScreen (_AllScreenManager.ScreenType.StartScreen);
	}
	void Action_Next()
	{		
		MultiplayerCode.currentPlayerID.playerName = CountrySelection.name;
		if (!MultiplayerCode.isMultiplayer)
			MultiplayerCode.Instance.AllocateNewNPCName();
		_AllScreenManager.Instance.SetScreen (_AllScreenManager.ScreenType.GroundSelection);
		if (MultiplayerCode.isMultiplayer)
		{
			MultiplayerCode.Instance.SendImReady();
			
			// The loader always appears for a player without super control, and for one with it
			// only while the opponent is not yet ready. EnableControlIfHasSuperControl hides it
			// again.
			if(MultiplayerCode.hasSuperControl == false)
				WaitingForOtherPlayer.Instance.ShowWaitLoader();
			else if (MultiplayerCode.Instance.isOpponentReady == false)
			{
				WaitingForOtherPlayer.Instance.ShowWaitLoader();
			}
		}
	}
	
	#endregion
	
	
	public void EnableControlIfHasSuperControl()
	{
		WaitingForOtherPlayer.Instance.HideWaitLoader();
	}
	
}
