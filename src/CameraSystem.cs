/*
 * Keeps the camera's x matched to the ball's x and leaves y and z fixed. Update stays disabled for
 * one second, until the ball's transform has been cached.
 */
using UnityEngine;

public class CameraSystem : MonoBehaviour {
	
	Transform myTransform;	
	Transform BallTransform;	
	void  Start ()
	{
		myTransform				=	transform;
		enabled					=	false;
		Invoke("CacheBallTransform", 1f);
		AudioListener.volume	=	(Constants.isSoundOn?1:0);
	}
	void CacheBallTransform()
	{
		BallTransform			=	BallController.Instance.transform;
		enabled					=	true;
	}
  	void Update () {		
		Vector3 tmp	=	myTransform.position;
		tmp.x		=	BallTransform.position.x;
		myTransform.position=tmp;
	}
}
