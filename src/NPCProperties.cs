/*
 * Holds opponent tuning values. Once CacheBallTransform has run, Movement snaps a target's x to
 * the ball's x; before that it does nothing.
 */
using UnityEngine;

[System.Serializable]
public class NPCProperties
{
	public float intelligence;
	public float speed;
	
	Transform _Ball;
	bool initialized=false;
	public void CacheBallTransform()
	{
		_Ball = BallController.Instance.myTransform;
		initialized=true;
	}	
	public void Movement(Transform target)
	{
		
		if(!initialized)
			return;
		Vector3 ballPosition = target.position;
		ballPosition.x = _Ball.position.x;
		target.position = ballPosition;
	}
	
}
