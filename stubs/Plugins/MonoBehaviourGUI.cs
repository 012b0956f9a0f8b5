// Stand-in for Prime31's MonoBehaviourGUI, the base of the plug-in's test screens: a plain
// MonoBehaviour here.
using UnityEngine;

namespace Prime31
{
    public class MonoBehaviourGUI : MonoBehaviour { }
}
