using UnityEngine;
public class mnb : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        // The static showAd is called only on Android; on other platforms adjav stays null.
        if(Application.platform == RuntimePlatform.Android)
        {
            adjav = new AndroidJavaClass("com.tangent.play.tennis.MainActivity");
            adjav.CallStatic("showAd");
        }
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

    public static int count = 0;
	public static AndroidJavaClass adjav = null;
}
