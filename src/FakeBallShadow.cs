/*
 * Each frame, places the shadow directly under this object at height 0.1.
 */
using UnityEngine;

public class FakeBallShadow : MonoBehaviour
{
	public	Transform	shadow;	
	Transform	myTransform;	
	void Start ()
	{
		myTransform	=	transform;
	}
	void Update () {
		Vector3 tmp	=	myTransform.position;
		tmp.y		=	0.1f;
		shadow.position=tmp;
	}
}
