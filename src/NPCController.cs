/*
 * Moves the computer opponent toward the spot where the ball's path crosses its own z plane, and
 * hits once the ball enters a reference bounds. The component starts disabled, and
 * PlayerController's canHit setter switches it on and off. Each enable recomputes the target from
 * BallController's start and bounce positions. PostStart removes this component from non-NPC
 * players.
 */
using UnityEngine;

public class NPCController : MonoBehaviour {
	/// <summary>
	/// Static movement speed in units per second; GameController also scales its score reward by
	/// it.
	/// </summary>
	public static float speedOfMovement=5;
	public PlayerController plrController;
	
	Transform myTransform;
	public Transform BallTransform;
	public Renderer canHitBoundsReference;
	Transform MainPlayerTransform;
	Vector3 LerpPoint;
	
	void Start () {
		enabled = false;
		myTransform = transform;
		Invoke("PostStart", 0.5f);
	}
	
	void PostStart()
	{
		if(!plrController.isNPC)
		{
			Destroy(this);
			return;
		}
		BallTransform = BallController.Instance.transform;
		MainPlayerTransform = GameObject.Find("Player").transform;
	}
	
	void OnEnable()
	{
		CalculatePointToLerp();
	}
	
	void Update()
	{
		// The target height follows the ball, floored at 0.5.
		LerpPoint.y = BallTransform.position.y;
		if(LerpPoint.y<0.5f)
			LerpPoint.y = 0.5f;
		
		myTransform.position = Vector3.MoveTowards(myTransform.position,LerpPoint,Time.deltaTime * speedOfMovement);

		// Hitting clears canHit, which disables this component, so the hit fires once per turn.
		if(canHitBoundsReference.bounds.Contains(BallTransform.position))
			plrController.NPC_HitWithParameters(CalculateHitDirection(),CalculateHitSpeed());
		
	}
	
	Vector3 CalculateHitDirection()
	{
		Vector3 dir = Vector3.zero;
		Vector3 plrPosition = MainPlayerTransform.position;
		HitParameters param = BallController.Instance.hitParameters;
		// x aims opposite the main player's x, scaled by the hit width.
		dir.x = -plrPosition.x/param.width;		
		dir.y = param.Center.y+1;
		dir.z = Random.Range(1f,6f);
		
		return dir;
	}
	
	float CalculateHitSpeed()
	{
		return Random.Range(1f,6f);
	}
	
	/// <summary>
	/// Fits z = m·x + c through the start and bounce points and solves for x at this object's z.
	/// Example: start (0,0), bounce (2,4) gives m=2 and c=0, so at z=6 x is 3. Equal x keeps the
	/// bounce x; zero slope keeps the current position.
	/// </summary>
	void CalculatePointToLerp()
	{
		if(! BallController.Instance)
		{
			return;
		}
		Vector3 startWorldPoint = BallController.Instance.StartPosition;		
		Vector3 BouncePoint = BallController.Instance.BouncePosition;
		float m = (BouncePoint.z - startWorldPoint.z) / (BouncePoint.x-startWorldPoint.x);
		 
		if(BouncePoint.x - startWorldPoint.x == 0)
		{
			LerpPoint = new Vector3(BouncePoint.x,myTransform.position.y,myTransform.position.z);
			return;
		}
		if(m == 0 || float.IsNaN(m))
		{
			LerpPoint = myTransform.position;
			return;
		
		}
		float c = BouncePoint.z - (m * BouncePoint.x);
		
		
		
		float xIntersect = (myTransform.position.z - c)/m;
		
		LerpPoint = new Vector3(xIntersect,BallTransform.position.y,myTransform.position.z);
	}
}
