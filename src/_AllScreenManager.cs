/*
 * Switches screens by activating the matching entry's object, hiding the others and gliding the
 * main camera to that entry's location. Input stays blocked until the camera arrives.
 */
using UnityEngine;

[System.Serializable]
public class ScreenData
{
	public MonoBehaviour script;
	public Vector3 Location;
	public _AllScreenManager.ScreenType screenType;
}
public class _AllScreenManager : MonoBehaviour
{
	public enum ScreenType
	{
		StartScreen,
		GameMode,
		/// <summary>
		/// Value 2 is unused, so GroundSelection is 4 and ShopScreen is 5.
		/// </summary>
		LevelUp = 3,
		GroundSelection,
		ShopScreen
	}
	public ScreenData[] screenData;
	public static _AllScreenManager Instance;
    public ScreenType lastScreenBeforeShop;
	public void SetScreen(ScreenType s)
	{
		// With duplicate types, the last match sets the camera target; with no match, every screen
		// is hidden.
		foreach(ScreenData d in screenData)
		{
			if(d.screenType != s)
			{
				d.script.gameObject.SetActive(false);
			}
			else
			{
				d.script.gameObject.SetActive(true);
                if(s != ScreenType.ShopScreen)
                {
                    lastScreenBeforeShop = s;
                }

				DoMoveCamera = true;
				InputX.Enabled = false;
				CameraTargetLocation = d.Location;
				
			}
		}
	}
	
	Transform MainCameraTransform;
	void Start()
	{
		Instance = this;
		
		MainCameraTransform = Camera.main.transform;
		MainCameraTransform.position = Vector3.zero;
		SetScreen (ScreenType.StartScreen);
	}
	
	Vector3 CameraTargetLocation;
	bool DoMoveCamera;

    bool lastInputStatus;
    void Update()
	{
        if(InputX.GetKey(KeyCode.Escape))
        {
            Application.Quit();
            return;
        }
        
        if(DoMoveCamera)
		{
			// Each frame covers deltaTime*10 of the remaining gap, about 1/6 at 60 fps, so the
			// snap below finishes the move.
			MainCameraTransform.position = Vector3.Lerp(MainCameraTransform.position, CameraTargetLocation, Time.deltaTime * 10f);
			
			if(ApproximateCheck(MainCameraTransform.position, CameraTargetLocation, 0.1f))
			{
				InputX.Enabled = true;
				DoMoveCamera = false;
				MainCameraTransform.position = CameraTargetLocation;
			}			
		}
	}
	
	/// <summary>
	/// A per-axis box test, not a distance test.
	/// </summary>
	private bool ApproximateCheck(Vector3 v1, Vector3 v2, float error)
	{
		Vector3 diff = v1 - v2;
		
		if(Mathf.Abs(diff.x) > error) return false;
		if(Mathf.Abs(diff.y) > error) return false;
		if(Mathf.Abs(diff.z) > error) return false;
		
		return true;
	}
}
