/*
 * Switches which player may hit when the player trigger colliders report an entry. Start disables
 * the component and Init runs one second later to find both PlayerControllers. Until then the
 * enabled checks ignore toggles. The main player is the one whose GameObject is named "Player".
 */
using UnityEngine;

public class NetAndTurnController : MonoBehaviour {
	public static NetAndTurnController Instance;
	Transform BallTransform, myTransform;
	public PlayerController mainPlayerController,opponentPlayerController;
	
	void Init()
	{	
		enabled = true;
		PlayerController[] plrController = FindObjectsOfType(typeof(PlayerController)) as PlayerController[];
		if(plrController[0].gameObject.name == "Player")
		{
			mainPlayerController = plrController[0];
			opponentPlayerController = plrController[1];
		}
		else
		{
			mainPlayerController = plrController[1];
			opponentPlayerController = plrController[0];
		}
		BallTransform = BallController.Instance.transform;
		myTransform = transform;
		CancelInvoke();
	}
	
	void Start () {
		Instance = this;
		enabled = false;
		Invoke("Init",1);
	}
	
	void TurnChecker()
	{
		// Only reschedules itself every 0.1–0.2 s once started.
		Invoke("TurnChecker", UnityEngine.Random.Range(0.1f, 0.2f));
		
	}
	public void ToggleMainPlayerCanControl()
	{
		if(enabled)
			mainPlayerController.ToggleCanHit();
	}
	
	public void ToggleOpponentPlayerCanControl()
	{
		if(enabled)
			opponentPlayerController.ToggleCanHit();
	}
}
