/*
 * Unlocks the debug panel by a tap sequence: twenty taps on the collider named DebugTrapDoorInit
 * arm it, and after that a tap on a collider named More enables the DebugTrapDoor component on
 * this object.
 */
using UnityEngine;

public class DebugTrapDoorInit : MonoBehaviour {

	private DebugTrapDoor debugTrapDoor;

	private bool canClickFinal;

	private int Counter;

	// Use this for initialization
	void Start () {
	
		debugTrapDoor = GetComponent<DebugTrapDoor>();

		Counter = 0;

	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetMouseButtonDown(0))
		{
            Vector2 mousePosition = Input.mousePosition;

			Ray ray = Camera.main.ScreenPointToRay(mousePosition);
			
			RaycastHit hit;
			
			// If the ray hits anything....
			if (Physics.Raycast(ray, out hit, 100))
			{
				// check if the name of the game object hit is "DebugTrapDoorInit"...
				string nameOfHitObject = hit.collider.name;
				
				// Counter keeps rising past 20 and canClickFinal is never reset, so once armed it
				// stays armed for the life of this component.
				if(nameOfHitObject=="DebugTrapDoorInit")
				{
					
					// Increment counter
					Counter++;


					// After 20 taps the final click becomes available
					if(Counter==20 )
					{
						
						canClickFinal = true;
					
					}
				}
				else if(canClickFinal && nameOfHitObject=="More")
				{
					
					debugTrapDoor.enabled = true;

				
				}
				
			}
			
		}

	}
}
