/*
 * Opponent picker with progressive unlocking driven by the saved "locked" count. Start hides the
 * lock icons for indices below that count. Update accepts a held click on any index up to and
 * including the count and stores the name and index in statics that Next and MultiplayerCode read.
 */
using UnityEngine;

public class OpponentSelection : MonoBehaviour
{
	public GUITexture[] countryArray;	
	public GUIText selectedName;	
	public GUITexture[] locked;	
	public static string[]	names={"Australia","France","New-Zeeland"
	,"New-Zeeland" ,"United Kingdom","Belgium","Singapore","United States","Philippines","Italy"};
													
	public GUITexture border;	
	public GUITexture next;	
	public GUITexture back;	
	public GameObject selectYourCountry;	
	public GameObject loadingTemp;	
  public static string name;
	public static int opponentNum=0;	
	void Start ()
	{
		name	=	names[0];
		opponentNum=0;
	   for(int i=0;i<countryArray.Length;i++)
        {
            if(i<PlayerPrefs.GetInt("locked"))
            {
                // GetInt returns 0 for a missing key, so on a first run no lock icon is hidden.
                locked[i].active=false;
            }
               
            
        }
      
	}
	
	
	void Update ()
	{
		for(int i = 0; i < countryArray.Length; i ++){
			
			if(Input.GetMouseButton(0))
			{
				if(countryArray[i].HitTest(Input.mousePosition)) 
				{
          // With locked at 2, icons 0 and 1 are hidden and indices 0 to 2 can be picked.
          if(i<= PlayerPrefs.GetInt("locked"))
                {
                    border.transform.position=countryArray[i].transform.position;
                  
                    selectedName.text=names[i];
                    name=names[i];
                    opponentNum=i;
                }
				
				}
			}
		}
	}
}
