/*
 * Makes this object pulse in size, but only when the marker facility purchase is owned; otherwise
 * Start hides the renderer and disables the component so Update never runs.
 */
using UnityEngine;

public class AnimatedScale : MonoBehaviour {

    public float Speed;

    private float scaleFactor;

    private Vector3 idealScale;

    private Transform myTransform;
	// Use this for initialization
	void Start () {

        if(!Constants.purchases.hasMarkerFacility)
        {
            renderer.enabled = false;
            enabled = false;
            return;
        }

        myTransform = transform;

        idealScale = myTransform.localScale/5;

	}
	
	// Update is called once per frame
	void Update ()
    {
        // Scale swings from a fifth of the starting scale up to that plus 0.4 on every axis.
        myTransform.localScale = idealScale + Vector3.one * (Mathf.PingPong(Time.time * Speed, 0.4f));
	}
}
