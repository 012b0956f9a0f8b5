using UnityEngine;

/// <summary>
/// Hands Game Center's multiplayer events to the game. It is kept across scene loads, so the copy
/// in a reloaded menu leaves the first one in charge.
/// </summary>
public class GameCenterMultiplayerEventListener : MonoBehaviour {

	static GameCenterMultiplayerEventListener instance;

	void Awake()
	{
		if (instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		GameCenterMultiplayerManager.matchRequestReceivedEvent += matchRequestReceived;
		GameCenterMultiplayerManager.matchRequestCancelledEvent += matchRequestCancelled;
		GameCenterMultiplayerManager.matchMadeEvent += matchMade;
		GameCenterMultiplayerManager.playerDisconnectedEvent += playerDisconnected;
	}

	void OnDisable()
	{
		GameCenterMultiplayerManager.matchRequestReceivedEvent -= matchRequestReceived;
		GameCenterMultiplayerManager.matchRequestCancelledEvent -= matchRequestCancelled;
		GameCenterMultiplayerManager.matchMadeEvent -= matchMade;
		GameCenterMultiplayerManager.playerDisconnectedEvent -= playerDisconnected;
	}

	void matchRequestReceived()
	{
		MultiplayerCode.Instance.inviteRequestReceived();
		GameMode.Instance.RequestReceived();
	}

	void matchRequestCancelled()
	{
		GameMode.Instance.RequestCancelled();
	}

	void matchMade()
	{
		MultiplayerCode.Instance.MatchMakerSuccess();
	}

	void playerDisconnected()
	{
		OpponentPlayerDisconnected.isPlayerDisconnected = true;
		LoadingScreen.LoadLevel("MainMenuScreen");
	}
}
