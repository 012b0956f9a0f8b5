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
			// LerpAngle only approaches 70 and may leave it slightly above, so the stop depends on
			// how angles wrap.
			if(yAngle <= 70)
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
			// The angle that reaches 130 is not written; the previous frame's value stays.
			if(yAngle >= 130)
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
