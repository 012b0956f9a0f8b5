using UnityEngine;

public class Next : MonoBehaviour
{
	public GUITexture	next;	
	public Texture2D[]	next_tex;	
	public AudioClip	click;	
	void Start ()
	{
		GameController.win1					=	0;
        GameController.win2					=	0;
        GameController.NumberOfMatchesPlayed	=	0;
        // Reaching this screen unlocks one more opponent each time it loads.
        PlayerPrefs.SetInt("locked",PlayerPrefs.GetInt("locked")+1);
	}
	void Update ()
	{
	}
	void OnMouseUp ()
	{	
		next.texture						=	next_tex[0];
		// Moves on to the next opponent; after the last entry of names the last one plays again.
		OpponentSelection.opponentNum		=	Mathf.Min(OpponentSelection.opponentNum+1, OpponentSelection.names.Length-1);
		OpponentSelection.name				=	OpponentSelection.names[OpponentSelection.opponentNum];
		MultiplayerCode.Instance.AllocateNewNPCName();
		LoadingScreen.LoadLevel("MainGameScene");
	}
	void OnMouseDown ()
	{
		audio.PlayOneShot(click);
		next.texture						=	next_tex[1];
	}
}
