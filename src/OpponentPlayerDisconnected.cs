/*
 * Start shows a notice: a disconnect message for 4 s if the static flag was set, otherwise
 * "Loading.." for 1 s. It then hides itself and schedules input and the play button to return 0.2
 * s later.
 */
using UnityEngine;

public class OpponentPlayerDisconnected : MonoBehaviour {
	
	
	public static bool isPlayerDisconnected = false;
	public TextMesh text;
	public GameObject PlayBtn;
	// Use this for initialization
	void Start () {
		
		PlayBtn.SetActive(false);
		if (isPlayerDisconnected)
		{
			isPlayerDisconnected = false;;
			text.text = "Opponent   player   disconnected";
			Invoke("DisableSelfAndEnableInputx",4);
		}
		else
		{
			text.text= "Loading..";
			Invoke("DisableSelfAndEnableInputx",1);
			
		}
			
	}
	
	void EnableInput()
	{
		InputX.Enabled = true;
			PlayBtn.SetActive(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame while the notice is active, so InputX stays off until the notice hides
		// itself.
		InputX.Enabled  = false;
	}
	
	void DisableSelfAndEnableInputx()
	{
		isPlayerDisconnected = false;
		
		Invoke("EnableInput",0.2f);
		
		gameObject.SetActive (false);
	}
}
