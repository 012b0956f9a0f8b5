/*
 * Persistent singleton that plays the button click sound; the first instance survives scene loads
 * and any later instance destroys its own object.
 */
using UnityEngine;

public class ClickSoundHolder : MonoBehaviour
{
	
	public AudioClip btnClickSound;
	
	public static ClickSoundHolder Instance;
	
	// Use this for initialization
	void Start ()
	{
		if(!Instance)
		{
			
			Instance = this;
			
			DontDestroyOnLoad(gameObject);
			DontDestroyOnLoad(btnClickSound);
		}
		
		if(Instance!=this)
		{
			
			Destroy(gameObject);
		}
	}
	
	
	public void PlaySound()
	{
		
		AudioSource.PlayClipAtPoint(btnClickSound,Vector3.zero);

		
	}
	
	
} //END.... CLASS
