/*
 * Shows an animated "Processing" panel, then a status message and a tap prompt. Show blocks InputX
 * and starts a self-rescheduling dot animation. SetStatusMessage stops it, shows the tap prompt 3
 * s later and re-enables input 1 s after that. A click then blocks input and hides the panel 0.2 s
 * later, and hiding re-enables input.
 */
using UnityEngine;

public class ShopProcessing : MonoBehaviour
{
	int counter = 0;
	bool isProcessing = false;
	public static ShopProcessing Instance;
	public TextMesh processingText;
	public GameObject tapToContinue;
	
	// Use this for initialization
	void Start ()
	{
		Instance = this;
		gameObject.SetActive (false);
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
		tapToContinue.SetActive (false);
		InputX.Enabled = false;
		isProcessing = true;
		processingText.text = "Processing";
		AnimateProcessing ();
	}
	/// <summary>
	/// The counter runs 1..5 and then wraps to 0, giving 2 to 6 dots and then 1; it is not reset
	/// between shows.
	/// </summary>
	void AnimateProcessing()
	{
		counter++;
		if (counter > 5)
			counter = 0;
		
		string s = string.Empty;
		for (int i=0; i<=counter; i++)
			s += ".";
		processingText.text = "Processing" + s;
		Invoke("AnimateProcessing", 0.2f);
	}
	public void SetStatusMessage(string message)
	{
		CancelInvoke ("AnimateProcessing");
		processingText.text = message;
		isProcessing = false;
		Invoke ("CanTapToContinue", 3f);	
	}
	
	public void Hide()
	{
		gameObject.SetActive (false);
		 InputX.Enabled = true;
	}
	
	public void CanTapToContinue()
	{
		tapToContinue.SetActive (true);
		Invoke ("EnableInput", 1f);
	}
	
	public void EnableInput()
	{
		InputX.Enabled = true;
	}
	// Update is called once per frame
	void Update ()
	{
		if (InputX.GetMouseButtonDown (0)) {
			InputX.Enabled = false;
			Invoke ("Hide", 0.2f);
		}
	}
}
