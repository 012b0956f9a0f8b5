/*
 * Draws a translucent red sphere of radius 0.3 at this object in the editor's scene view.
 */
using UnityEngine;

public class TargetPointGizmos : MonoBehaviour {
	void  OnDrawGizmos ()
	{
		Gizmos.color	=	new Color(1,0,0,.3f);
		Gizmos.DrawSphere( transform.position, .3f );
	}
}
