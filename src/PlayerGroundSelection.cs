/*
 * Ground selection screen that moves IndexOfPlayGround through 0..5 and sets PlayGroundMaterial's
 * texture from AllPlayerGrounds. Lock_Ground is shown over any ground above 0 unless all grounds
 * are bought. In multiplayer, the super-control player sends each scroll and the final choice to
 * the peer as messages naming the handler methods at the end of this class. Without the purchase,
 * the index is forced to 0 before a game starts, on both the sending and the receiving side. The
 * index is static, so it keeps its value when MainGameScene loads.
 */
using UnityEngine;

public class PlayerGroundSelection : MonoBehaviour {
	
	/// <summary>
	/// Six textures, matching the index range 0..5 that the scroll actions clamp to.
	/// </summary>
	public Texture2D[] AllPlayerGrounds = new Texture2D[6];
	public GameObject ScrollPrevious, ScrollNext;
	public Material PlayGroundMaterial;
	public GameObject Lock_Ground;
	
	
	
	public static int IndexOfPlayGround;
	
	
	void OnEnable()
	{
		// Each time the screen opens, the selection restarts at ground 0 with only the Next arrow
		// shown.
		ResetScroll();
	}
	// Use this for initialization
	void Start () 
	{
		Invoke("CacheDelegate",0.5f);
	}
	
	void LoadPurchased()
	{
		if(Constants.purchases != null)
		{
			if (Constants.purchases.hasAllPlayerGrounds)
			{
				Lock_Ground.SetActive(false);
			}
			else
			{
				// Ground 0 is free, so the lock shows only on a paid ground.
				if (IndexOfPlayGround == 0)
					Lock_Ground.SetActive (false);
				else
					Lock_Ground.SetActive (true);
			}
		}		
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
	void ResetScroll()
	{
		IndexOfPlayGround = 0;
		ScrollNext.SetActive(true);
		ScrollPrevious.SetActive(false);
		SetBGTexture();
	}
	
	void SetBGTexture()
	{
		PlayGroundMaterial.mainTexture = AllPlayerGrounds[IndexOfPlayGround];
		if (IndexOfPlayGround == 0)
		{
			if (Lock_Ground.activeInHierarchy)
			{
				Lock_Ground.SetActive (false);
			}
		}
		else
		{
			// For an index above 0 the lock is only ever turned on here; if all grounds are owned
			// it is left as it was.
			if(!Constants.purchases.hasAllPlayerGrounds)
			{
				Lock_Ground.SetActive (true);
			}
		}
	}
	#region Common actions
	void Action_Scroll_Prev()
	{
		IndexOfPlayGround--;
		if(IndexOfPlayGround <= 0)
		{
			ScrollPrevious.SetActive(false);
			IndexOfPlayGround = 0;
		}
		if (ScrollNext.activeInHierarchy == false)
		ScrollNext.SetActive(true);
		SetBGTexture();
		
		
		if(MultiplayerCode.hasSuperControl)
		{		
		// The payload is the new index as text, such as "3", and the call names this object and
		// TransferSuperControlLevelSelection, which applies it.
		GameCenterMultiplayerBinding.sendMessageToAllPeers(name,"TransferSuperControlLevelSelection",IndexOfPlayGround.ToString(),true);
		}
	}
	void Action_Scroll_Next()
	{
		IndexOfPlayGround++;
		if(IndexOfPlayGround >= 5)
		{
			ScrollNext.SetActive(false);
			IndexOfPlayGround = 5;
		}
		if (ScrollPrevious.activeInHierarchy == false)
		ScrollPrevious.SetActive(true);
		SetBGTexture();
		
		if(MultiplayerCode.hasSuperControl)
		GameCenterMultiplayerBinding.sendMessageToAllPeers(name,"TransferSuperControlLevelSelection",IndexOfPlayGround.ToString(),true);
	}
	void Action_Back()
	{	
		if (MultiplayerCode.isMultiplayer)
		{
			AreYouSureToDisconnect.Instance.Show();
		}
		else
		{
			_AllScreenManager.Instance.SetScreen (_AllScreenManager.ScreenType.LevelUp); 
		}
	}
	void Action_Next()
	{
		// Without the ground pack the game starts on ground 0, whatever was scrolled to.
		if(!Constants.purchases.hasAllPlayerGrounds)
		{
			IndexOfPlayGround = 0;
			SetBGTexture();
		}
		if (MultiplayerCode.isMultiplayer)
		{
			// Only the super-control player starts the game and sends the choice. The other
			// player's Next does nothing and waits for LoadLevelRemoteWithPlayGround.
			if(MultiplayerCode.hasSuperControl)
			{
				GameCenterMultiplayerBinding.sendMessageToAllPeers (name, "LoadLevelRemoteWithPlayGround",IndexOfPlayGround.ToString(),true);
				WaitingForOtherPlayer.Instance.HideWaitLoader();
				InputX.Enabled = true;
				LoadingScreen.LoadLevel("MainGameScene");
			}
		}
		else
		{			
			LoadingScreen.LoadLevel("MainGameScene");
		}
	}	
	void Action_GroundColl()
	{
		// Tapping a locked ground sends the player to the shop.
		if (IndexOfPlayGround > 0 && !Constants.purchases.hasAllPlayerGrounds)
		{
			_AllScreenManager.Instance.SetScreen (_AllScreenManager.ScreenType.ShopScreen);
		}
	}
	
	void TransferSuperControlLevelSelection(string index)
	{
		// Only the first character is parsed, which covers the single-digit indices 0..5; for
		// example, "4" gives 4.
		IndexOfPlayGround = int.Parse (index[0].ToString());
		SetBGTexture();
	}
	
	void LoadLevelRemoteWithPlayGround(string index)
	{
		WaitingForOtherPlayer.Instance.HideWaitLoader();
		InputX.Enabled = true;
		IndexOfPlayGround = int.Parse (index[0].ToString());
		
		// The receiver applies its own purchase state, so a player without the pack plays on
		// ground 0 even if the sender chose another.
		if (!Constants.purchases.hasAllPlayerGrounds)
		{
			IndexOfPlayGround = 0;
		}
		SetBGTexture();
		LoadingScreen.LoadLevel("MainGameScene");
	}
	
	#endregion
}
