/*
 * A blocking "waiting" overlay reached through the static Instance, which Start sets before hiding
 * the object.
 */
using UnityEngine;

public class WaitingForOtherPlayer : MonoBehaviour
{
	public static WaitingForOtherPlayer Instance;
	
	public GameObject me
	{
		get{return gameObject;}
	}
	// Use this for initialization
	void Start ()
	{
		Instance = this;
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Re-disables input every frame while the overlay is active.
		InputX.Enabled = false;
	}
	
	public void ShowWaitLoader()
	{
		InputX.Enabled = false;
		
		gameObject.SetActive(true);
	}
	
	public void HideWaitLoader()
	{
		gameObject.SetActive(false);
		// Input comes back one second after hiding.
		Invoke("EnableInputX", 1f);
	}
	
	void EnableInputX()
	{
		InputX.Enabled = true;
	}
}
