using UnityEngine;

public class RacketController : MonoBehaviour {
	
	Animation anim;

	Transform myTransform;
	bool _doReadyToHit;
	float speed = 20;
	
	void Start () {
		
		anim = animation;
		// The clip plays at double speed.
		anim["RacketHitAnimation"].speed = 2f;
		myTransform = transform;
		if(MultiplayerCode.isMultiplayer)
			renderer.enabled = false;
		enabled = false;
	}
	
	/// <summary>
	/// Swings the racket back to 130 degrees, then forward to 70, then disables itself.
	/// </summary>
	void Update()
	{
		if(_doReadyToHit)
		{
			Vector3 newEulerAngle = myTransform.localEulerAngles;
			float yAngle = Mathf.LerpAngle(newEulerAngle.y,70,Time.deltaTime * speed);
			Vector3 finalEulerAngle = newEulerAngle;
			finalEulerAngle.y = yAngle;
			// LerpAngle only approaches 70, so the swing stops within half a degree of it.
			if(yAngle <= 70.5f)
			{
				enabled = false;
			}
			myTransform.localEulerAngles = finalEulerAngle;
		}
		else
		{
			Vector3 newEulerAngle = myTransform.localEulerAngles;
			float yAngle = Mathf.LerpAngle(newEulerAngle.y,130,Time.deltaTime * speed);
			Vector3 finalEulerAngle = newEulerAngle;
			finalEulerAngle.y = yAngle;
			// LerpAngle only approaches 130, so the swing turns within half a degree of it; that
			// angle is not written and the previous frame's value stays.
			if(yAngle >= 129.5f)
			{
				_doReadyToHit = true;
			}
			else
			myTransform.localEulerAngles = finalEulerAngle;
		}
	}
	
	public void HitAnimation()
	{
		
		enabled = true;
		_doReadyToHit = false;
		return;
	}
	
	public void GetReadyToHit()
	{
		enabled = true;
		_doReadyToHit = true;
	}
}
