/*
 * Editor-only screenshot helper kept as a persistent singleton; it must be tagged EditorOnly or it
 * logs an error and disables itself. Pressing End saves a PNG named with the current time.
 */
using UnityEngine;

public class ScreenShotInEditor : MonoBehaviour {

	public static ScreenShotInEditor Instance;

	// Use this for initialization
	void Start ()
	{
		this.name = "ScreenShotInEditor";

		if(this.tag!="EditorOnly")
		{
			Debug.LogError("The Tag of ScreenShotInEditor Must Be 'EditorOnly'..");

			this.enabled = false;

			return;
		}


		if(!Instance)
		{
			
			Instance = this;
			
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			if(Instance!=this)
			{
				DestroyImmediate(gameObject);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.End))
		{

			// ToBinary turns the current time into a long, so shots taken at different moments get
			// different names.
			Application.CaptureScreenshot("Tennis_"+System.DateTime.Now.ToBinary()+"_.png");


		}

	}

}
