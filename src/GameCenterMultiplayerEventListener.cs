using UnityEngine;

public class GameCenterMultiplayerEventListener : MonoBehaviour {

}
