/*
 * Moves the object up and down each frame along an animation curve sampled at Time.time * speed,
 * scaled by yScale, around the height captured in Start.
 */
using UnityEngine;

public class CurveJump : MonoBehaviour {
	public AnimationCurve curve;
	public float speed;
	public float yScale = 2;
	private Transform myTransform;
	private float idealYPosition;
	
	void Start () 
	{
		myTransform = transform;
		idealYPosition = myTransform.position.y;
	}
	
	void Update () 
	{		
		Vector3 pos = myTransform.position;
		pos.y = idealYPosition + curve.Evaluate(Time.time * speed) * yScale;
		myTransform.position = pos;
	}
}
