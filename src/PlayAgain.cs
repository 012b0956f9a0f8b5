/*
 * On start, zeroes both win counts and the match count, then loads the game scene again.
 */
using UnityEngine;

public class PlayAgain : MonoBehaviour {
	
	void Start () 
	{
		GameController.win1=0;
		GameController.win2=0;
		GameController.NumberOfMatchesPlayed	=	0;
		LoadingScreen.LoadLevel("MainGameScene");
	}
	void Update () {
	
	}
}
