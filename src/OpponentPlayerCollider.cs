/*
 * Any trigger entry here toggles whether the opponent can hit.
 */
using UnityEngine;

public class OpponentPlayerCollider : MonoBehaviour {
	public NetAndTurnController netTurnController;
	
	void Start () {
	
	}

	void OnTriggerEnter()
	{
		netTurnController.ToggleOpponentPlayerCanControl();
	}
}
