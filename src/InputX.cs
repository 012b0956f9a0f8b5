/*
 * Wraps Input so that all input can be switched off through the static Enabled flag. While it is
 * off, buttons and keys read false, touches reads null and touchCount reads 0.
 */
using UnityEngine;

public class InputX
{
	public static bool Enabled=true;
	public static Touch[] touches
	{
		// Callers get null here rather than an empty array while input is disabled.
		get{return Enabled?Input.touches:null;}
	}
	public static bool GetMouseButton( int index )
	{
		return Enabled?Input.GetMouseButton(index):false;
	}
	public static bool GetMouseButtonUp( int index )
	{
		return Enabled?Input.GetMouseButtonUp(index):false;
	}
	public static bool GetMouseButtonDown( int index)
	{
		return Enabled?Input.GetMouseButtonDown(index):false;
	}
	public static bool GetKey( KeyCode keyCode)
	{
		return Enabled?Input.GetKey(keyCode):false;
	}
	public static bool GetKeyDown( KeyCode keyCode)
	{
		return Enabled?Input.GetKeyDown(keyCode):false;
	}
	public static bool GetKeyUp( KeyCode keyCode)
	{
		return Enabled?Input.GetKeyUp(keyCode):false;
	}
	/// <summary>
	/// Unlike the other members, this ignores Enabled and always passes the live position through.
	/// </summary>
	public static Vector2 mousePosition
	{
		get{return Input.mousePosition;}
	}
	public static int touchCount
	{
		get{return Enabled?Input.touchCount:0;}
	}
}
