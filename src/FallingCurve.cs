/*
 * Exposes an inspector curve through a static Instance that is set in Start.
 */
using UnityEngine;

public class FallingCurve : MonoBehaviour
{
	public static FallingCurve Instance;	
	public AnimationCurve	Curve;	
	void Start ()
	{
		Instance	=	this;
	}
	
}
