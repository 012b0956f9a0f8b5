/*
 * Shop with three tab groups: power-up packs, coins and unlocks. A marker object is moved under
 * the active tab. Each enable waits 0.1 s, opens either the group requested through
 * SetGroupExternal or group 0, and refreshes owned products from Constants.purchases; a store
 * purchase event also refreshes them. Money products go to StoreKit behind the ShopProcessing
 * overlay. Coin packs check the balance, then either show the shortfall or ask for confirmation
 * and show a success panel.
 */
using UnityEngine;
using System;

/// <summary>
/// Pairs a product's button collider with its label, so an owned product can be made unclickable
/// and relabelled.
/// </summary>
[System.Serializable]
public class ProductObjects
{
	public Collider collider;
	public TextMesh textMesh;
}

public class ShopScreen : MonoBehaviour {
	
	public static ShopScreen Instance;
	
	public Transform[] BtnsGroup = new Transform[3];
	
	public GameObject[] Groups = new GameObject[3];
	
	public GameObject[] packs = new GameObject[4];
	
	public ProductObjects multiplayerObject;
	public ProductObjects PredictionMarkerObject;
	public ProductObjects removeIdObject;
		
	public TextMesh CoinsText;
	public TextMesh pack1PurchasedText;
	
	public GameObject Previous,Next;
	
	/// <summary>
	/// Applied after reparenting, so the marker sits at the same spot under whichever tab button is
	/// active.
	/// </summary>
	Vector3 localPosOfMarker;
	public Transform Marker;
	
	/// <summary>
	/// A one-shot request: DelayLoad uses it once and resets it to 0, so later openings start on
	/// group 0.
	/// </summary>
	int externalGroupIndex;
	
	/// <summary>
	/// Index of the visible pack, kept in 0..3 by the scroll actions.
	/// </summary>
	int indexOfPack;
	
	public GameObject notEnoughCoinsObject;
	public TextMesh notEnoughCoinsText;
	
	int packNumber;
	
	public GameObject AreYouSureBuy;
	public GameObject PurchasedSuccessfully;
	
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		localPosOfMarker = new Vector3(-0.1865461f ,  0 , 1.224784f);
		// The purchase-event subscription starts half a second after Start.
		Invoke("CacheDelegate",0.5f);
	}
	
	void CacheDelegate()
	{
		StoreKitEventListener.purchasedSomethingEvent += purchasedSomething;
	}
	
	void purchasedSomething()
	{
		LoadPurchasesAndExecute();
	}
	
	void LoadPurchasesAndExecute()
	{
		// Before purchase data exists, the labels and colliders are left unchanged.
		if (Constants.purchases == null)
			return;
		if (Constants.purchases.hasMultiplayer)
		{
			// With its collider off, the product button can no longer be hit.
			multiplayerObject.collider.enabled  = false;
			multiplayerObject.textMesh.text = "Multiplayer feature\nalready purchased";
		}
		if (Constants.purchases.hasRemovedIAd)
		{
			removeIdObject.collider.enabled  = false;
			removeIdObject.textMesh.text = "I-Ad already removed";
		}
		if (Constants.purchases.hasMarkerFacility)
		{
			PredictionMarkerObject.collider.enabled  = false;
			PredictionMarkerObject.textMesh.text = "Prediction marker already\npurchased";
		}
		if (Constants.purchases.hasAllPlayerGrounds)
		{
			pack1PurchasedText.text = "Pack 1 (Already purchased)";
		}
		
		CoinsText.text = Constants.purchases.Coins.ToString();
	}
	void OnEnable()
	{
		// DelayLoad runs 0.1 s after every enable.
		Invoke("DelayLoad",0.1f);
	}
	
	void DelayLoad()
	{
		// Example: GameMode calls SetGroupExternal(2) before switching here, so the unlock group
		// opens and the request is cleared to 0.
		if (externalGroupIndex != 0)
		{
			SetGroup (externalGroupIndex);
			externalGroupIndex = 0;
		}
		else
		{
			SetGroup (0);	
		}
		
		LoadPurchasesAndExecute();
	}
	
	// Update is called once per frame
	void Update () {
		
		StartScreen.ProcessInput (this);
	}
	
	#region Common actions
	
	void Action_Back()
	{
		// Returns to whichever screen the manager recorded before the shop was opened.
		_AllScreenManager.Instance.SetScreen (_AllScreenManager.Instance.lastScreenBeforeShop);
	}
	
	void Action__PowerUps()
	{
		SetGroup (0);
	}
	void Action__GetCoins()
	{
		SetGroup (1);
	}
	void Action__UnlockMore()
	{
		SetGroup (2);
	}

	void Action_RestorePurchase()
	{
		ShopProcessing.Instance.Show();
		// The processing overlay is shown before the store is asked to restore earlier purchases.
		StoreKitBinding.restoreCompletedTransactions();
	}
	
	void Action_PredictionMarker()
	{
		BuyFromStore("PredictionMarker");
	}
	void Action_Multiplayer()
	{
		BuyFromStore("Multiplayer");
	}
	void Action_RemoveID()
	{
		BuyFromStore("RemoveID");
	}
	void Action_coins1000()
	{
		BuyFromStore("coins1000");
	}
	void Action_coins4000()
	{	
		BuyFromStore("coins4000");
	}
	void Action_coins8000()
	{
		BuyFromStore("coins8000");
	}
	#endregion
	
	/// <summary>
	/// Products bought with money are named as their buttons; StoreKitEventListener shows the
	/// store's answer.
	/// </summary>
	void BuyFromStore(string productIdentifier)
	{
		ShopProcessing.Instance.Show();
		StoreKitBinding.purchaseProduct(productIdentifier, 1);
	}
	
	public void SetGroupExternal(int index)
	{
		externalGroupIndex = index;
	}
	
	void SetGroup(int index)
	{
		// For an index in 0..2, exactly one group stays active and the marker moves under that
		// group's tab. Any other index hides all three groups and leaves the marker where it was.
		for (int i=0;i<3;i++)
		{
			if (i == index)
			{
				Groups[i].SetActive (true);
				Marker.parent = BtnsGroup[i];
				Marker.localPosition = localPosOfMarker;
			}
			else
			{
				Groups[i].SetActive (false);
			}
		}	
		// Only the power-up group resets its pack carousel, to pack 0 with only Next visible.
		if (index == 0)
		{
			indexOfPack = 0;
			Previous.SetActive(false);
			Next.SetActive(true);		
			SetPack(0);
		}
	}
	
	void SetPack(int index)
	{
		
		// The pack 1 label is refreshed each time a pack is shown.
		if (Constants.purchases.hasAllPlayerGrounds)
		{
			pack1PurchasedText.text = "Pack 1 (Already purchased)";
		}
		for(int i=0;i<4;i++)
		{
			if (i == index)
			{
				packs[i].SetActive (true);
			}
			else
			{
				packs[i].SetActive (false);
			}
		}
	}
	void Action_Scroll_next()
	{	
		indexOfPack++;		
		// Example: from pack 2, Next gives 3, which is the last pack, so the Next arrow hides.
		if (indexOfPack >= 3)
		{
			indexOfPack = 3;
			Next.SetActive(false);
		}
		if( !Previous.activeInHierarchy)
			Previous.SetActive(true);
		SetPack (indexOfPack);
	}
	
	void Action_Scroll_prev()
	{
		indexOfPack--;
		if (indexOfPack <= 0)
		{
			indexOfPack = 0;
			Previous.SetActive(false);
		}
		if( !Next.activeInHierarchy)
			Next.SetActive(true);
		SetPack (indexOfPack);
	}
	
	
	void ShowNotEnoughCoins (int coinsNeeded)
	{
		notEnoughCoinsObject.SetActive (true);	
		
		string needed = "You   need   " + coinsNeeded + "  more  coins   to\nbuy selected    item";
		notEnoughCoinsText.text = needed;		
	}
	
	void Action_NotEnoughCoins_Okay()
	{
		notEnoughCoinsObject.SetActive (false);
	}
	void Action_NotEnoughCoins_GetCoins()
	{
		notEnoughCoinsObject.SetActive (false);
		
		// Closes the message and opens the coins group so the player can buy more.
		SetGroup (1);
	}
	
	void Action_pack1()
	{
		// Pack 1 is ignored once all grounds are owned.
		if (Constants.purchases.hasAllPlayerGrounds)
		{
			return;
		}
		// When the coins are below the price, the shortfall is shown; for example, 1500 coins
		// against 2000 shows 500 more needed.
		if (Constants.purchases.Coins - 2000 < 0)
		{
			ShowNotEnoughCoins(2000 - Constants.purchases.Coins);
			return;
		}
		packNumber = 1;
		AreYouSureBuy.SetActive (true);
	}
	
	void Action_pack2()
	{
		if (Constants.purchases.Coins - 1000 < 0)
		{
			ShowNotEnoughCoins(1000 - Constants.purchases.Coins);
			return;
		}
		packNumber = 2;
		AreYouSureBuy.SetActive (true);
	}
	
	void Action_pack3()
	{
		if (Constants.purchases.Coins - 3000 < 0)
		{
			ShowNotEnoughCoins(3000 - Constants.purchases.Coins);
			return;
		}
		packNumber = 3;
		AreYouSureBuy.SetActive (true);
	}
	
	void Action_pack4()
	{
		if (Constants.purchases.Coins - 2000 < 0)
		{
			ShowNotEnoughCoins(2000 - Constants.purchases.Coins);
			return;
		}
		packNumber = 4;
		AreYouSureBuy.SetActive (true);
	}
	
	void Action_AreYouSureToBuy_NO()
	{
		AreYouSureBuy.SetActive (false);
	}
	
	void Action_AreYouSureToBuy_YES()
	{
		AreYouSureBuy.SetActive (false);
		
		PurchasedSuccessfully.SetActive (true);
	}
}
