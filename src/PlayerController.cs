/*
 * Drives one player: the local touch player, the NPC opponent, or in multiplayer the remote peer.
 * Start classifies the object by name, takes its PlayerID from MultiplayerCode and disables the
 * component until PostStart caches the ball 0.3 s later. The local player's TouchControl turns a
 * swipe into BallController.Shoot and in multiplayer sends it to the peer, who replays it in
 * MultiPlayerHit. The NPC drifts toward an idle position and is made to hit by NPCController
 * through NPC_HitWithParameters. canHit gates whose turn it is.
 */
using UnityEngine;
using System.Globalization;

public class PlayerController : MonoBehaviour {
	
	/// <summary>
	/// Static and shared by both players. The next shot after it is set is replaced by a fixed soft
	/// shot (x ±0.5, y 1, speed 0.01), and then it is cleared.
	/// </summary>
	public static bool overrideDirection = true;
	bool _canHit;
	/// <summary>
	/// For an NPC, setting this also enables or disables its NPCController, so chasing and hitting
	/// follow the turn.
	/// </summary>
	public bool canHit
	{
		get
		{
			return _canHit;
		}
		set
		{
			_canHit = value;
			if(isNPC)
				npcController.enabled = _canHit;
		}
		
	}
	
	public NPCProperties npcProperties;
	
	public bool isNPC;
	Transform myTransform;
	public PlayerID currentPlayerId;
	
	NPCController npcController;
	public RacketController racket;
	Vector2 ScreenCompensation;
	
	bool isMMPlayer = false;
	
	
	Transform ballTransform;
	Vector3 IdealTargetPosition;
	
	bool previousTouchExist;
	Vector2 previousTouchPosition;
	float timeWhenPreviousTouch;
	
	/// <summary>
	/// Gives this player the turn only if someone else hit last.
	/// </summary>
	public void ToggleCanHit()
	{
		if(GameController.Instance.lastPlayerWhoHitted.playerID != currentPlayerId.playerID)
		{
			
			canHit=true;
		}
		else
		{
			
			canHit=false;
		}
	}
	
	/// <summary>
	/// Used for the point winner: the position resets after 0.3 s and hitting returns after 2 s.
	/// canMoveWhenIdeal false holds the NPC's idle drift meanwhile.
	/// </summary>
	public void SetCanHitTrueDelay()
		{
			overrideDirection = true;
			canMoveWhenIdeal = false;
			Invoke("ResetPlayerPosition",0.3f);
			Invoke("DelayCanHit",2);
		}
	
	void ResetPlayerPosition()
	{
		if(isNPC)
			myTransform.position = ballTransform.position + Vector3.forward * 0.1f;
		
		
	}
	
	void	DelayCanHit()
		{
			// Writes the field, bypassing the setter; the NPCController is enabled explicitly
			// below instead.
			_canHit= true;
			if(npcController)
			{
				canMoveWhenIdeal = true;
				npcController.enabled = true;
			}
		}
	
	private Vector2 NormalizeVectorCustom(Vector2 vector)
	{        
		return new Vector2(vector.x * ScreenCompensation.x,vector.y*ScreenCompensation.y);
	}
	
	/// <summary>
	/// Sums character codes: "AB" gives 65+66 = 131.
	/// </summary>
	int PlayerIdToInt(string ID)
	{
		char[] chars = ID.ToCharArray();
		int returnValue=0;
		for(int i=0;i<chars.Length;i++)
			returnValue+=chars[i];
		return returnValue;
	}
	
	void Start () {
		// Integer division: opponent 5 gives intelligence 2 and speed 6.
		npcProperties.intelligence = (OpponentSelection.opponentNum/2);
		npcProperties.speed = OpponentSelection.opponentNum + 1;
		print("opp="+OpponentSelection.name+" player="+CountrySelection.name);
		
		overrideDirection=true;
		enabled = false;
		if(name == "Opponent")
			isNPC=true;
		else
			{
			canHit=true;
			
			currentPlayerId = MultiplayerCode.currentPlayerID;
			
			}
		myTransform = transform;
		ScreenCompensation = new Vector2(1.0f / Screen.width,1.0f / Screen.height);
		isMMPlayer = false;
		// In multiplayer the opponent object stands for the remote peer. It gets no AI, is renamed
		// to the opponent's identifier and takes the opponent's PlayerID.
		if(MultiplayerCode.isMultiplayer)
		{
			if(isNPC)
			{
				isNPC = false;
				isMMPlayer = true;
				gameObject.name = MultiplayerCode.opponentPlayerGameCenterIdentifier;
				currentPlayerId = MultiplayerCode.opponentPlayerID;
			}
			else
			{
				currentPlayerId = MultiplayerCode.currentPlayerID;
			
			canHit = MultiplayerCode.canMainPlayerHitFirst;
			}
		}
		else if(isNPC)
		{
			currentPlayerId = MultiplayerCode.opponentPlayerID;
		}
		
		else
			{
				currentPlayerId = MultiplayerCode.currentPlayerID;
				print("Nameeeee : "+currentPlayerId.playerName);
			}
		print("isMultiplayer :: "+MultiplayerCode.isMultiplayer);
		
		
		
		Invoke("PostStart",0.3f);
		
	}
	
	void PostStart()
	{
		
		ballTransform = BallController.Instance.myTransform;
		if(isNPC && !isMMPlayer)
			npcController = GetComponent<NPCController>();
		
		// In multiplayer the player who does not hit first mirrors the ball through the origin in
		// x and z. MultiPlayerHit mirrors incoming ball positions the same way.
		if(MultiplayerCode.isMultiplayer && !isMMPlayer && !_canHit)
		{
			Vector3 transition = BallController.Instance.transform.position;
			
			transition.z *=-1.0f;
			transition.x *=-1.0f;
			
			BallController.Instance.transform.position = transition;
			
		}
		
		
		// The NPC's idle target is its current z at centre x; z is later randomised.
		IdealTargetPosition = myTransform.position;
		IdealTargetPosition.x= 0;
		enabled = true;
	}
	
	void FindIdealTargetPositionRandomly()
	{
		// About one frame in ten picks a new idle z between 3 and 9.
		if(Random.Range(0,10) == 0)
		IdealTargetPosition.z = Random.Range(3f,9f);
	}
	
bool canMoveWhenIdeal = true;		
	void Update () {	
		if(GameController.GameScorePause)
			return;
		if(isMMPlayer)
			return;
		
		if(! isNPC)
		{
			TouchControl();
		}
		else
		{
			FindIdealTargetPositionRandomly();
			// The idle drift runs at 2 units per second, only while it is not this player's turn.
			if(!_canHit && canMoveWhenIdeal)
			{
				Vector3 newDestination = Vector3.MoveTowards(myTransform.position,IdealTargetPosition,Time.deltaTime*2);
				myTransform.position = newDestination;
			}
		}
	}
	
	/// <summary>
	/// Parses the "dx,dy,dz$speed$bx,by,bz$power$ballIndex" string built by
	/// DirectionAndSpeedToAString, using invariant culture. Example: ball "1,0.5,-3" is placed at
	/// (-1,0.5,3). The opponent is then recorded as the last hitter.
	/// </summary>
	public void MultiPlayerHit(string data)
	{
		string[] parts = data.Split('$');
		string[] coordinates = parts[0].Split(','); // direction
		CultureInfo culture = CultureInfo.InvariantCulture;
		Vector3 direction = new Vector3(float.Parse(coordinates[0],culture),float.Parse(coordinates[1],culture),float.Parse(coordinates[2],culture));
		
		float power = float.Parse(parts[1],culture); // speed
		coordinates = parts[2].Split(','); // ball Position
		Vector3 ballPosition = new Vector3(float.Parse(coordinates[0],culture),float.Parse(coordinates[1],culture),float.Parse(coordinates[2],culture));
		ballPosition.x *=-1;
		ballPosition.z *=-1;
		ballTransform.position = ballPosition;
		
		int PowerIndexToBeSent = int.Parse(parts[3],culture);//powerIndex
		int powerBallIndex = int.Parse(parts[4],culture);//BallThemeControllerIndex
		
		BallController.Instance.Shoot(direction,power,true,PowerIndexToBeSent,powerBallIndex);
		GameController.Instance.lastPlayerWhoHitted = MultiplayerCode.opponentPlayerID;
		Time.timeScale = 1;
	}
	
	
	
	public void NPC_HitWithParameters(Vector3 direction,float speed)
	{
		canHit = false;
		racket.HitAnimation();
		
		GameController.Instance.lastPlayerWhoHitted = currentPlayerId;
		if(overrideDirection)
		{
			overrideDirection = false;
			direction.x = -0.5f;
			direction.y = 1f;
			speed = 0.01f;
		}
		
		BallController.Instance.Shoot(direction,speed,true,-1,0);
	}
	
	string DirectionAndSpeedToAString(Vector3 direction,float speed,Vector3 ballPosition,int PowerIndexToBeSent,int PowerBallIndex)//0-classic,1-light,2-heavy,3-superball,4-burningball,5-lightning,6-glueball
	{
		return string.Format(CultureInfo.InvariantCulture,"{0},{1},{2}${3}${4},{5},{6}${7}${8}",direction.x,direction.y,direction.z,speed,ballPosition.x,ballPosition.y,ballPosition.z,PowerIndexToBeSent,PowerBallIndex);
	}
	/// <summary>
	/// A Began touch stores the start. Once 0.2 s pass or the touch ends, the swipe is scaled to
	/// screen fractions and speed = squared length ÷ elapsed time. Example: on 1000×500, 500 px
	/// right and 250 up in 0.1 s gives (0.5,0.5) and speed 5.
	/// </summary>
	void TouchControl()
	{
		// No input while time is nearly stopped.
		if(Time.timeScale<=0.1f)
		return;
		if(!canHit)
		return;
		if(InputX.touchCount <= 0)
			return;
			
		Touch iPhoneTouch = Input.GetTouch(0);
		if(previousTouchExist)
		{
			float diffTime = Time.time - timeWhenPreviousTouch;
			if(diffTime >0.2f || iPhoneTouch.phase == TouchPhase.Ended || iPhoneTouch.phase == TouchPhase.Canceled)
			{
				previousTouchExist = false;
				
				Vector2 currentTouchPosition = iPhoneTouch.position;
				float currentTime = Time.time;
				
				//we have previous touch details & current touch details;				
				Vector2 curDiffPosition = currentTouchPosition - previousTouchPosition;
				float curTimeDiff = currentTime - timeWhenPreviousTouch;
				Vector2 direction = NormalizeVectorCustom (curDiffPosition);
				
				GameController.Instance.lastPlayerWhoHitted = currentPlayerId;
				
				float speed = direction.sqrMagnitude / curTimeDiff;
				
				if(overrideDirection)
				{
					overrideDirection = false;
					direction.x = 0.5f;
					direction.y = 1f;
					speed = 0.01f;
				}
	// A pending power shot is used once, and a ball theme from 0–6 is chosen at random.
	int PowerIndexToBeSent = PowerShotController.MainPlayerPowerIndex;
	int powerBallIndex = 0;
	if(PowerShotController.MainPlayerPowerIndex != -1)
	{
		PowerShotController.MainPlayerPowerIndex = -1;
		powerBallIndex = UnityEngine.Random.Range(0,100)%7;
	}
	BallController.Instance.Shoot(direction,speed,isNPC,PowerIndexToBeSent,powerBallIndex);
				if(speed < 0)
					speed *= -1;
				if(MultiplayerCode.isMultiplayer)
					GameCenterMultiplayerBinding.sendMessageToAllPeers(currentPlayerId.playerID,"MultiPlayerHit",DirectionAndSpeedToAString(direction,speed,ballTransform.position,PowerIndexToBeSent,powerBallIndex),true);
				
				// After shooting, the player snaps to the ball's position.
				myTransform.position = ballTransform.position;
				canHit = false;
				return;
				
			}
		}
		if(iPhoneTouch.phase == TouchPhase.Began)
		{
			previousTouchExist = true;
			previousTouchPosition = iPhoneTouch.position;
			timeWhenPreviousTouch = Time.time;
		}
	}
}
