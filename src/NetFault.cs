/*
 * Any trigger entry on this object counts as a net fault, giving the point to the player who did
 * not hit last.
 */
using UnityEngine;

public class NetFault : MonoBehaviour {

	void OnTriggerEnter()
	{
		GameController.Instance.NetFault();
	}
}
