/*
 * Keeps the tennis-style score between two players and drives the pause, reset and level changes
 * that follow each point. A point ends through Fault: a bounce outside the ground bounds, the net,
 * or a missed ball. In multiplayer, Fault also forwards the point to peers through
 * FaultRemoteCall. isFaultRegistered lets only one point count per rally until EnableInput clears
 * it. After a two-second pause, ResumeGameFromScorePause either ends the game or resets the
 * players and re-enables input 0.4 s later. ScoreBoard advances each player's 0/15/30/40/Adv/Won
 * count.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour {

public static int NumberOfMatchesPlayed = 0;

	public static GameController Instance;
	public PlayerID lastPlayerWhoHitted;
	public Texture2D[] countries;
	public GUITexture playerFlag;
	public GUITexture OppFlag;
	public GUITexture youWins;
	public GUITexture oppWins;
	
	public Texture2D[] wins;
	
	public static int win1,win2;
	
	[HideInInspector]
	public PlayerID player1,player2;
	public ScoreBoard scorePlayer1, scorePlayer2;
	
	public static bool GameScorePause = false;
	
	PlayerController[] plrCntrls;
	
	public Bounds GroundBoundingBox;
	
	/// <summary>
	/// Players are matched by display name. When the ScoreBoard reports the game won, that side's
	/// win count rises and indexes into wins, so wins needs one entry more than the highest count
	/// reached.
	/// </summary>
	void SetIncrement(PlayerID p)
	{
		if(p.playerName == player1.playerName)
		{
			if(scorePlayer1.IncrementScore())// if 2nd set is won
			{
				win1++;
				oppWins.texture = wins[win1];
			}
		}
		else
		{
			if(scorePlayer2.IncrementScore())
			{
				win2++;
				youWins.texture = wins[win2];
			}
		}
		
		// Both win tallies are redrawn after every point, whether or not a game was won.
		scorePlayer1.SetWin(win1);
		scorePlayer2.SetWin(win2);
	}
	
	PlayerID GetOtherPlayer(PlayerID plr)
	{
		if(plr.playerName == player1.playerName)
			return player2;
		return player1;
	}
	
	/// <summary>
	/// Runs one second after Start through Invoke. By then each PlayerController's Start has set
	/// currentPlayerId. Which controller becomes player1 depends on the order FindObjectsOfType
	/// returns them.
	/// </summary>
	void RegisterPlayers()
	{
		plrCntrls = FindObjectsOfType(typeof(PlayerController)) as PlayerController[];
		player1 = plrCntrls[0].currentPlayerId;
		player2 = plrCntrls[1].currentPlayerId;
		// Each board needs a link to the other for the deuce and advantage handling in
		// IncrementScore.
		scorePlayer1.otherPlayer = scorePlayer2;
		scorePlayer2.otherPlayer = scorePlayer1;
		print(plrCntrls[0].gameObject.name+" player1 : "+player1);
		print(plrCntrls[1].gameObject.name+" player2 : "+player2);
		
		scorePlayer1.playerName.text = player1.playerName;
		scorePlayer2.playerName.text = player2.playerName;
		scorePlayer1.score = 0;
		scorePlayer2.score = 0;
		scorePlayer1.Reset();
		scorePlayer2.Reset();
	}
	
	void Start () {
	Instance = this;
		
		// win1 and win2 are static, so they survive when the level is reloaded for the next game.
		oppWins.texture = wins[win1];
		youWins.texture = wins[win2];
		
		playerFlag.texture = countries[CountrySelection.yourCountryNum];
		OppFlag.texture = countries[OpponentSelection.opponentNum];
		print("your="+CountrySelection.yourCountryNum+"  opp="+OpponentSelection.opponentNum);
		
		// The ground collider is read once for its world bounds and then destroyed. Bounce checks
		// use only the stored Bounds.
		BoxCollider collider = GameObject.Find("GroundBoundingBox").GetComponent<BoxCollider>();	
		
		GroundBoundingBox = collider.bounds;
		DestroyImmediate(collider);
		
		Invoke("RegisterPlayers",1);
		ScoreBoard.matchFinished = false;
		GameScorePause = false;
		Time.timeScale=1;
	}
	
	/// <summary>
	/// Set by the first fault of a rally and cleared only in EnableInput, so further faults during
	/// the score pause are ignored.
	/// </summary>
	bool isFaultRegistered = false;
	
	[HideInInspector]
	public PlayerID pointWinner;
	/// <summary>
	/// A bounce outside the ground box gives the point to the player who did not hit last.
	/// </summary>
	public void CheckBallBouncePosition(Vector3 position)
	{
		if(! GroundBoundingBox.Contains(position))
		{
			Fault(true);
			
		}
	}
	
	public static string playerWhoWon;
	
	/// <summary>
	/// Fault(false): the last hitter wins the point.
	/// </summary>
	public void CheckBallMissedPlayer()
	{
		Fault(false);
	}
	
	public void NetFault()
	{
		Fault(true);
	}
	
	/// <summary>
	/// Receives a peer's fault. "0" means false and any other integer means true, matching
	/// boolToString.
	/// </summary>
	void FaultRemoteCall(string isTrue)
	{
		print("Called FaultRemoteCall ");
		bool value = int.Parse(isTrue)==0?false:true;
		Fault(value);
	}
	
	string boolToString(bool _value) //will convert true to "1" and false to "0";
	    {
	        return _value ? "1" : "0";
	    }
	
	
	
	/// <summary>
	/// Multiplayer variant that takes the winner's playerID directly. Any id other than the local
	/// one is credited to the opponent.
	/// </summary>
	void Fault_MM(string idWhoWon)
	{	//for multiplayer
		if(!isFaultRegistered)
		{	
			isFaultRegistered = true;
			if(MultiplayerCode.currentPlayerID.playerID == idWhoWon)
			{
				pointWinner = MultiplayerCode.currentPlayerID;
			}
			else
			{
				pointWinner = MultiplayerCode.opponentPlayerID;
			}
			
			SetIncrement(pointWinner);
			GameScorePause = true;
			BallController.Instance.collider.enabled = false;
			Invoke("ResumeGameFromScorePause", 2);
		}
		
	}
	
	/// <summary>
	/// oppositeWon true credits the other player of lastPlayerWhoHitted; false credits the hitter.
	/// The ball collider stays off for the two-second pause so no new bounce or net event can score
	/// again.
	/// </summary>
	void Fault(bool oppositeWon)
	{	
		//for local
		if(!isFaultRegistered)
		{
			
			isFaultRegistered = true;
			if(MultiplayerCode.isMultiplayer)
				GameCenterMultiplayerBinding.sendMessageToAllPeers(gameObject.name,"FaultRemoteCall",boolToString(oppositeWon),true);
			pointWinner = lastPlayerWhoHitted;
			if(oppositeWon)
			{
				pointWinner = GetOtherPlayer(lastPlayerWhoHitted);
				
			}
			SetIncrement(pointWinner);
			GameScorePause = true;
			BallController.Instance.collider.enabled = false;
			Invoke("ResumeGameFromScorePause", 2);
		}
		
			
	}
	
	bool GetIfOppositePlayer()
	{
		if(pointWinner.playerID == MultiplayerCode.currentPlayerID.playerID)
			return false;
		else
			return true;
		
	}
	
	/// <summary>
	/// Counts games across reloads. From the second game on, unequal win tallies end the match and
	/// load the winner screen. Example: 1-0 after game one continues; 2-0 after game two ends; 1-1
	/// continues.
	/// </summary>
	bool RoundCheck()
	{
		NumberOfMatchesPlayed++;
		if(NumberOfMatchesPlayed > 1)
		{
			if(win1 != win2)
			{
				playerWhoWon = pointWinner.playerID;
				LoadingScreen.LoadLevel("PlayerWonScreen");
				return true;
			}
		}
		return false;
		
	}
	
	/// <summary>
	/// For a finished game, the local player is rewarded if they won, scaled by NPC speed (speed 5
	/// gives 500). The match then either ends or the scene reloads. Otherwise positions reset and
	/// input returns 0.4 s later.
	/// </summary>
	void ResumeGameFromScorePause()
	{
		BallController.Instance.ballTheme.RevertToNormal();
		GameScorePause = false;
		if(ScoreBoard.matchFinished)
		{
			PowerShotController.Instance.ResetMe();
			if(pointWinner.playerID == MultiplayerCode.currentPlayerID.playerID)
			{
				
				Constants.purchases.AddScore(Mathf.RoundToInt(100 * NPCController.speedOfMovement));
			}
			
			if(RoundCheck())
			{
			
			return;
			}
			
			
			LoadingScreen.LoadLevel(Application.loadedLevelName);
		}
		else
		{
			FullReset();
			InputX.Enabled = false;
			Time.timeScale=1;
			Invoke("EnableInput",0.4f);
		}
			
	}
	
	
	void EnableInput()
	{
		InputX.Enabled = true;
		isFaultRegistered = false;
		BallController.Instance.collider.enabled = true;
	}
	
	/// <summary>
	/// The point winner's controller regains canHit after SetCanHitTrueDelay's two-second delay
	/// while the other is blocked. This assumes plrCntrls[0] is player1, as RegisterPlayers set it.
	/// </summary>
	void FullReset()
	{
		Time.timeScale=1;
		
		if(pointWinner.playerID == player1.playerID)
		{
			plrCntrls[0].SetCanHitTrueDelay();
			plrCntrls[1].canHit = false;
		}
		else
		{
			plrCntrls[0].canHit = false;
			plrCntrls[1].SetCanHitTrueDelay();
		}
		
		// GetIfOppositePlayer is true when the point winner is not the local player.
		BallController.Instance.ResetGame(GetIfOppositePlayer());
	}
}

/// <summary>
/// One player's score within a game: 0, 15, 30, 40, then 50 for advantage and 60 for won. The
/// static matchFinished is shared by both boards.
/// </summary>
[Serializable]
public class ScoreBoard
{
	public TextMesh playerName, playerScore, playerTotalWins;
	public int score;
	public ScoreBoard otherPlayer;
	public static bool matchFinished = false;
	public void Reset()
	{
		score = 0;
		playerScore.text = "0";
	}

	
	/// <summary>
	/// Steps 0→15→30→40. At 40, an opponent on 40 gives advantage (50), an opponent with advantage
	/// drops back to 40, and otherwise the game is won. From 50 the game is won. Examples: 40 vs 30
	/// wins; 40 vs 40 gives Adv; 40 vs Adv makes both 40. Returns true only on a win.
	/// </summary>
	public bool IncrementScore()
	{
		if(score == 0)// 0
		{
			score = 15;//15
			playerScore.text = score.ToString();
		}
		else if(score == 15)// 15
		{
			score = 30;//30
			playerScore.text = score.ToString();
		}
		else if(score == 30)// 30
		{
			score = 40;//40
			playerScore.text = score.ToString();
		}
		else if(score == 50)// 50
		{
			score = 60;//60
			playerScore.text = "Won";
			matchFinished = true;
			return true;// matchFinished
		}
		else// 40
		{
			if(otherPlayer.score == 40)
			{
				score = 50;
				playerScore.text = "Adv";
			}
			else if(otherPlayer.score > 40)
			{
				otherPlayer.score = 40;
				otherPlayer.playerScore.text = otherPlayer.score.ToString();
			}
			else
			{
				score = 60;//60
				playerScore.text = "Won";
				matchFinished = true;
				return true;// matchFinished
			}
		}
		
		// A point that does not win the game removes any advantage the opponent held; it acts only
		// at 50.
		otherPlayer.LostAdvIfExist();
		return false;// matchFinished
	}
	
	
	public void SetWin(int win)
	{
		playerTotalWins.text = win.ToString();
	}
	
	public void LostAdvIfExist()
	{
		if(score == 50)
		{
			score = 40;
			playerScore.text = score.ToString();
		}
	}
}
