/*
 * Lets the player pick a country by holding the mouse over its texture. The border moves to it,
 * the name is shown, and the index and name go into statics read by other scenes.
 */
using UnityEngine;

public class CountrySelection : MonoBehaviour
{
	public static int yourCountryNum=0;	
	public GUITexture[] countryArray;	
	public string[] names;	
	public GUIText selectedName;	
	public GUITexture border;	
	public GUITexture next;	
	public GUITexture back;	
	public GameObject opponent;	
  public static string name;
	void Start ()
	{
		name	=	names[0];
		yourCountryNum=0;
	}
	void Update ()
	{
		// This runs every frame while the button is held. If textures overlap, the last hit in
		// array order wins.
		for(int i=0;i<countryArray.Length;i++)
		{
			if(Input.GetMouseButton(0))
			{
				if(countryArray[i].HitTest(Input.mousePosition))
				{
					border.transform.position=countryArray[i].transform.position;
					selectedName.text=names[i];
					yourCountryNum=i;
					name=names[i];
				}
			}
		}
	}
}
