/*
 * Moves the ball through one shot at a time. Shoot clears the power flags, raises the ball to at
 * least 0.3, has hitParameters work out a midpoint and destination, puts the bounce marker there
 * and builds a new BallPhysics arc through the three points. FixedUpdate steps that arc while
 * doSimuate is set, unless the score pause is on or time scale is below 0.2. It reports to
 * GameController whenever the ball is more than 1.5 past either z limit. ResetGame stops the
 * simulation and returns the ball to its starting point, or to that point mirrored.
 */
using UnityEngine;

public class BallController : MonoBehaviour
{
	public Transform	            BounceMarker;
	private CharacterController	characterController;
	public AnimationCurve		    fallingCurve;	
	public AnimationCurve		    bounceCurve;	
	public bool					        doSimuate;	
	public CircularSmooth		    circularSmooth;	
	public HitParameters		    hitParameters;	
	public	BallTheme				        ballTheme;	
	[HideInInspector]
	public Transform			        myTransform;
	public BallPhysics			      ballPhysics;
	private Vector3				        IdealPosition;	
	public AudioClip			        tennisServe;	
	public GameObject           MultiplayerPause; 
	private bool					        currentlyPowerShot=false;	
	public static bool			      swingPowerActivated;	
	private Vector3				        movementDirection;	
	private bool				          isGoingDown;	
	private float					        timeStarted;	
	public Vector3				        BouncePosition;	
	public Vector3				        StartPosition;
	public static BallController Instance=null;
	/// <summary>
	/// Instance is only set here, so it stays null until this Start has run; BallPhysics and
	/// CameraSystem reach the ball through it.
	/// </summary>
	void Start ()
	{
		Instance=this;
		this.hitParameters.Init();
		myTransform			=	transform;
		IdealPosition		    =	myTransform.position;
		Constants.Instance.Init();
	}
	void FixedUpdate()
	{
    // A time scale below 0.2 is treated as paused, the same threshold Shoot uses to ignore shots.
    if (GameController.GameScorePause || Time.timeScale<0.2f )return;
		if(doSimuate)
    {ProcessMovement();}
	}
	void ProcessMovement()
	{
	    ballPhysics.Evaluate();
		float currentZ=myTransform.position.z;
		// If StartZ were -12, this fires once z is below -13.5. It fires again on every physics
		// step while the ball stays past the limit.
		if(currentZ+1.5f<hitParameters.StartZ)
		{
			GameController.Instance.CheckBallMissedPlayer();
		}
		
		if(currentZ-1.5f>hitParameters.EndZ)
		{
			GameController.Instance.CheckBallMissedPlayer();
		}
	}
	void PrintLastShooted()
	{
	}
	public void  Shoot ( Vector2 direction, float speed, bool opp, int PowerIndexToBeSent, int PowerBallIndex )
	{
		if(Time.timeScale<0.2f)return;
		AudioSource.PlayClipAtPoint(Instance.tennisServe, Vector3.zero);
		currentlyPowerShot	=	false;
    swingPowerActivated=false;
    doSimuate			=	false;
		Vector3 ShootedPointTemp=	myTransform.position;
		// The raised height is written back before StartPosition and the arc's first point are
		// read from the transform.
		if(ShootedPointTemp.y<0.3f)
		{
			ShootedPointTemp.y=0.3f;
			myTransform.position=ShootedPointTemp;
		}
		
		hitParameters.CalculateParameters ( direction, speed, opp );
		Vector3 tmp			=	hitParameters.Destination;
		// The marker uses y 0.13, the same floor height that BallPhysics clamps the ball to.
		tmp.y				=	0.13f;
		BounceMarker.position	=	tmp;
		BouncePosition				=	hitParameters.Destination;
		
		StartPosition				=	myTransform.position;
		
		// Index 0 passes speed -999, which BallPhysics turns into its fixed speed of 100. Index 1
		// passes 20, which becomes 200 and is capped to 20, and it turns on swing. Any other index
		// keeps the caller's speed.
		if(PowerIndexToBeSent==0)
		{
			currentlyPowerShot=true;
			ballTheme.ActivateBall(PowerBallIndex);
			speed					              =	-999;
			swingPowerActivated	=	false;
		}
		else if(PowerIndexToBeSent==1)
		{
			currentlyPowerShot	=	true;
			speed						            =	20;
			ballTheme.ActivateBall(PowerBallIndex);
			swingPowerActivated	=	true;
		}
		PowerShotController.Instance.PowerActivated=false;
    Vector3 []tmpArray	=	new Vector3[3];
    tmpArray[0]			=	myTransform.position;
    tmpArray[1]			=	hitParameters.MidPoint;
    tmpArray[2]			=	hitParameters.Destination;
    // doSimuate was cleared at the top and is set again only once the new arc replaces the old
    // one.
    ballPhysics			=	new BallPhysics(tmpArray, myTransform, speed);
    doSimuate			=	true;
  }
  public void  ResetGame( bool opposite )
	{
		doSimuate		=	false;
		// Parks the marker at y -1, below the 0.13 floor height.
		BounceMarker.position	=	Vector3.zero-Vector3.up;
		if(!opposite)
		{
			myTransform.position	=	IdealPosition;
		}
		else
		{
			// Mirrors through the origin in x and z. For example, (1, 1, -10) becomes (-1, 1, 10).
			Vector3 tmp				=	IdealPosition;
			tmp.x					=	-tmp.x;
			tmp.z					=	-tmp.z;
			myTransform.position	=	tmp;
		}
	}
}
