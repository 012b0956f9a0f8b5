/*
 * Singleton tracking the main player's pending power shot in the static MainPlayerPowerIndex,
 * where -1 means none. Start waits two seconds with the component disabled, then shows the
 * remaining fast and swing power-hit counts. It also caches the main PlayerController, which
 * NetAndTurnController has found by then. ResetMe clears the pending shot and is called by
 * GameController when a game ends.
 */
using UnityEngine;
using System.Collections;

public class PowerShotController : MonoBehaviour {
	public static PowerShotController Instance;
PlayerController MainPlayerController;
	public Camera assignedCamera;
	public static int MainPlayerPowerIndex = -1;
	public GameObject ThePowersButtonCollection;
	bool hidden;
	public GameObject Icon_Power,Icon_Swing;
	
	static bool _PowerActivated=false;
	public TextMesh[] FastSwingText = new TextMesh[2];
	IEnumerator  Start () {
		Instance = this;
		ResetMe();
		enabled = false;
		ThePowersButtonCollection.SetActive(false);
		yield return new WaitForSeconds(2);
		enabled = true;
		FastSwingText[0].text = Constants.purchases.NumberOfPowerHit_FastBall.ToString();
		FastSwingText[1].text = Constants.purchases.NumberOfPowerHit_SwingBall.ToString();
		
		
		MainPlayerController = NetAndTurnController.Instance.mainPlayerController;
		
	}
	
	
	
	public void ResetMe()
	{
		HideExistingPowers();
		PowerActivated =false;
		MainPlayerPowerIndex = -1;
		
	}
	
	public void HideExistingPowers()
	{
	}
	
	/// <summary>
	/// Reads false, and the setter stores false.
	/// </summary>
	public bool PowerActivated
	{
		get
		{
			return false;
		}
		
		set
		{
			_PowerActivated = false;
		}
	}
	
	void Update () {
	
}
	
}
