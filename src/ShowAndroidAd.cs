using UnityEngine;
public class ShowAndroidAd : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        // The static showAd is called only on Android; on other platforms mainActivity stays null.
        if(Application.platform == RuntimePlatform.Android)
        {
            mainActivity = new AndroidJavaClass("com.tangent.play.tennis.MainActivity");
            mainActivity.CallStatic("showAd");
        }
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

    public static int count = 0;
	public static AndroidJavaClass mainActivity = null;
}
