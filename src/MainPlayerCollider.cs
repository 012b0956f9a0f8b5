/*
 * Any trigger entry here toggles whether the main player can hit, through the
 * NetAndTurnController.
 */
using UnityEngine;

public class MainPlayerCollider : MonoBehaviour {
	public NetAndTurnController netTurnController;
	
	void OnTriggerEnter()
	{
		netTurnController.ToggleMainPlayerCanControl();
	}
}
