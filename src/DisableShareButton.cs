/*
 * Start is empty, so attaching this component has no effect.
 */
using UnityEngine;

public class DisableShareButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
