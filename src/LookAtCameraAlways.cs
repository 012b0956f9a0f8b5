/*
 * Turns toward the main camera every frame. Awake hides the parent object and finds the
 * TrailRenderer on the grandparent; each later enable gives that trail this renderer's material.
 */
using UnityEngine;

[AddComponentMenu( "PrileTec/Add Always Look At Camera" ) ]
public class LookAtCameraAlways : MonoBehaviour
{
    Transform MainCameraTransform;
	Transform myTransform;	
	TrailRenderer trailRenderer;	
	void Awake ()
	{
		MainCameraTransform=Camera.main.transform;	
		myTransform	=	transform;	
		// Needs both a parent and a grandparent, and the grandparent must carry a TrailRenderer.
		trailRenderer=	transform.parent.parent.GetComponent<TrailRenderer>();	
		 transform.parent.gameObject.SetActive(false);
	}
	void OnEnable()
	{
		trailRenderer.material=renderer.sharedMaterial;
	}
	void Update () {
		myTransform.LookAt(MainCameraTransform);
	}
}
