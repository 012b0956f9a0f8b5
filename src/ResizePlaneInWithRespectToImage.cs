/*
 * Empty component that only adds an entry to the component menu.
 */
using UnityEngine;

[AddComponentMenu("RJ proz/GUI/Resize Plane In With Respect To Image")]
public class ResizePlaneInWithRespectToImage : MonoBehaviour
{
	
}
