/*
 * Calls the player car's FailedWater when a layer-8 collider tagged TopWater enters this trigger,
 * but only during the two in-game steps.
 */
using UnityEngine;

public class WaterTop : MonoBehaviour {

	private CarPhysics myCar;

	void Awake () {
		myCar = (CarPhysics)GameObject.Find("Player").GetComponent(typeof(CarPhysics));
	}
	void OnTriggerEnter(Collider check)
		{
			if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady) {
				return;
			}
			if (check.gameObject.layer == 8 && check.CompareTag ("TopWater")) {
				myCar.FailedWater ();
			}
		}
}
