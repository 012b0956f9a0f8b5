/*
 * Drives 3D buttons picked by raycast. ProcessInput remembers the collider hit on mouse down and
 * sends it ButtonOnClickEnter with the calling behaviour and the method name "Action_" plus the
 * collider's name. On mouse up it sends ButtonOnClickExit with true if the release lands on a
 * collider with the same name, else false. A button tints itself on press and restores its color
 * on release, and on a completed click invokes the named method on the caller after 0.2 seconds.
 */
using UnityEngine;

[AddComponentMenu("RJ proz/GUI/Add Btn Click Animation")]
public class ButtonClickAnimation : MonoBehaviour {
	
	Material myMaterial;
	MonoBehaviour Caller;
	string MethodToCall;
	
	public Color _NormalColor = Color.white;
	 
	// To Set Color When Clicked
	public Color _SpecialColor = new Color(0.30588236f, 0.08627451f, 0, 1);

	/// <summary>
	/// Static, so only one press is tracked across all buttons; it is set on mouse down and cleared
	/// on every mouse up.
	/// </summary>
	public static Collider objectHitted;

	void Start () {

		// The shared material is copied so that tinting changes only this button, then the
		// original asset is unloaded.
		Material sharedMaterial_ = renderer.sharedMaterial;
        myMaterial = new Material(sharedMaterial_);
		renderer.sharedMaterial = myMaterial;
		myMaterial.name = myMaterial.name + "_" + this.name;
		// Unloads old shared shader from memory
		Resources.UnloadAsset(sharedMaterial_);
		// set old material to null
		sharedMaterial_=null;

		NormalColor();

	}
	
	void SpecialColor()
	{
		myMaterial.color = _SpecialColor;
	}

	void NormalColor()
	{
		myMaterial.color = _NormalColor;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// SendMessage target for a press; stores which behaviour and method to run if the press
	/// completes.
	/// </summary>
	void ButtonOnClickEnter(ButtonClickAnimationData data)
	{
		Caller = data.Caller;
		MethodToCall = data.MethodToCall;
		SpecialColor();
	}

	/// <summary>
	/// Called when a press on this button ends. On a completed click the stored method
	/// is invoked on the caller after a short delay, otherwise the stored target is cleared.
	/// </summary>
	/// <param name='didClicked'>
	/// Did clicked.
	/// </param>
	void ButtonOnClickExit(bool didClicked)
	{
		NormalColor();
		if(didClicked)
		{
			// Invoke looks the method up by name, so the caller needs a method named Action_
			// followed by this object's name.
			Caller.Invoke(MethodToCall,0.2f);
		}
		else
		{
			Caller = null;

			MethodToCall = null;
		}
	}

	public static void ProcessInput(MonoBehaviour reference)
	{
		if(InputX.GetMouseButtonDown(0))
		{

			// Raycast from screen point to the camera object (Here perspective camera)
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			RaycastHit hit;

			// If the ray hits something, then it must hit the game object of that tag and the objectHitted variable will catch the value....
            if (Physics.Raycast(ray, out hit, 100))
			{

				objectHitted = hit.collider;
				
				// DontRequireReceiver lets colliders without this component be hit without an
				// error.
				objectHitted.SendMessage("ButtonOnClickEnter",new ButtonClickAnimationData(reference,"Action_"+objectHitted.name),
                                        SendMessageOptions.DontRequireReceiver
			                           );
				
				ClickSoundHolder.Instance.PlaySound();

			}

		}

        else if (InputX.GetMouseButtonUp(0))
		{


				// Raycast from screen point to the camera object (Here perspective camera)
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

				RaycastHit hit;

				// If the ray hits something, then it must hit the game object of that tag and the objectHitted variable will catch the value....
				if (Physics.Raycast(ray, out hit, 100))
				{

					Collider objHitted = hit.collider;

					// Matches by name rather than by reference, so releasing over a different
					// collider with the same name still counts as a click.
					if(objectHitted && objHitted.name==objectHitted.name)
					{
						objectHitted.SendMessage("ButtonOnClickExit",true,
						                         SendMessageOptions.DontRequireReceiver
						                        );

						ClickSoundHolder.Instance.PlaySound();
					}
					else if(objectHitted)
					{
						// The release landed on some other collider, so the press is cancelled.
						objectHitted.SendMessage("ButtonOnClickExit",false,
						                         SendMessageOptions.DontRequireReceiver
						                        );
						
						ClickSoundHolder.Instance.PlaySound();
					}
				}
				
				else 
				{
					if(objectHitted)
					{
						objectHitted.SendMessage("ButtonOnClickExit",false,
						                         SendMessageOptions.DontRequireReceiver
						                        );
						
						ClickSoundHolder.Instance.PlaySound();
					}
				}



			// Cleared whether or not anything was hit, so a later mouse up without a new press
			// sends nothing.
			objectHitted = null;
		}


	}

}

public struct ButtonClickAnimationData
{
	public ButtonClickAnimationData(MonoBehaviour caller, string methodToCall)
	{
		Caller = caller;
		
		MethodToCall = methodToCall;
	}
	
	public MonoBehaviour Caller;
	public string MethodToCall;
}
