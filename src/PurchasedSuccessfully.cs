using UnityEngine;

/// <summary>
/// Blocks input for 3 seconds while the success popup shows, then hides it.
/// </summary>
public class PurchasedSuccessfully : MonoBehaviour {
	 
	void OnEnable()
	{
		InputX.Enabled = false;
		Invoke("HideSelf",3);
	}
	
	void HideSelf()
	{
		InputX.Enabled = true;
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
