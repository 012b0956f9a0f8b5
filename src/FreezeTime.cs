/*
 * Holds a static delegate slot for a freeze callback that takes a bool; the component does nothing
 * itself.
 */
using UnityEngine;

public class FreezeTime : MonoBehaviour {

  public delegate void DoFreeze(bool _do);
  public static DoFreeze doFreeze;
	void Start () {
	
	}
	
	void Update () {
	
	}
}
