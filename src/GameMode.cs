/*
 * Game-mode menu for choosing single player or multiplayer. Multiplayer depends on
 * Constants.purchases.hasMultiplayer: without it the button opens the shop on group 2, and with it
 * the match maker opens. RequestReceived shows RequestObject and switches to this screen. OnEnable
 * keeps that object visible while a request is pending. A store purchase event refreshes the
 * MP_Lock overlay through LoadPurchased.
 */
using UnityEngine;

public class GameMode : MonoBehaviour {
	
	public GameObject RequestObject;
	public static GameMode Instance;
	
	bool clickedWhenRequestWasSeen;
	public GameObject MP_Lock;
	void OnEnable()
	{
		if (!requestReceived)
		RequestObject.SetActive (false);
	
		LoadPurchased();
	}
	void LoadPurchased()
	{
		if (Constants.purchases != null)
		{
			if (Constants.purchases.hasMultiplayer)
			{
				MP_Lock.SetActive (false);
			}
			else
			{
				MP_Lock.SetActive (true);
			}
		}
	}
	void Start ()
	{
		Instance = this;
		// The purchase-event subscription starts half a second after Start.
		Invoke("CacheDelegate",0.5f);
	}
	
	void CacheDelegate()
	{
		StoreKitEventListener.purchasedSomethingEvent += purchasedSomething;
	}
	
	void purchasedSomething()
	{
		LoadPurchased();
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
	void Action_SinglePlayer()
	{
		_AllScreenManager.Instance.SetScreen (_AllScreenManager.ScreenType.LevelUp);
	}
	
	void Action_Muliplayer()
	{
		MultiplayerCode.Instance.matchDone = false;
		if (!Constants.purchases.hasMultiplayer)
		{
			// Set before SetScreen, so ShopScreen's DelayLoad finds group 2 when the shop is
			// enabled and opens it instead of group 0.
			ShopScreen.Instance.SetGroupExternal(2);
			_AllScreenManager.Instance.SetScreen (_AllScreenManager.ScreenType.ShopScreen);
			return;
		}
		
		if (RequestObject.activeInHierarchy)
		{			
			// The flag records that the player accepted the request via this button.
			clickedWhenRequestWasSeen = true;
			requestReceived = false;
			RequestObject.SetActive (false);
		 }
		else
		{
			clickedWhenRequestWasSeen = false;
		}
		MultiplayerCode.Instance.ShowMatchMaker();
	}
	#endregion
	
	bool requestReceived;
	public void RequestReceived()
	{
		requestReceived = true;
		RequestObject.SetActive (true);
		
		// Switches screens only when this menu is hidden; if it is already showing, the newly
		// visible request object is enough.
		if (!gameObject.activeInHierarchy)
		{
			_AllScreenManager.Instance.SetScreen (_AllScreenManager.ScreenType.GameMode);
		}
			
	}
	
	public void RequestCancelled()
	{
		clickedWhenRequestWasSeen = false;
		requestReceived = false;
		RequestObject.SetActive (false);
	}
	
	
}
