using UnityEngine;

/// <summary>
/// A mission marker, child of the "Missions" object that holds ManageMission. Flying into its
/// trigger while free flying is the only way a mission starts.
/// </summary>
public class StartMission : MonoBehaviour
{
	// Id in Config.AllMissions; nbMission is the number shown on the map.
	public int ID;
	public int nbMission;

	// Where the player goes back to after the mission, and where the mission starts.
	public Transform ReSpawn;
	public Transform SpawnStart;

	// Hidden for the mission, shown again when it ends.
	public GameObject[] HideObject_M;

	// 0 keeps the copter's speed limit and the camera as they are.
	public float Speed_M;
	public float CamAngleY;
	public float CamUpY;
	public float CamRight;

	public bool CanCrash = true;
	public bool StartAir;

	void OnTriggerEnter(Collider other)
	{
		// Layer 8 is the player. Steps 1 and 5 with MissionStep 0 is free flight; PreLaunchMission
		// moves to step 8, so the player's other colliders don't launch it again.
		if(other.gameObject.layer != 8)
			return;

		if(Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
			return;

		if(Config.MissionStep != Config.mstepNone)
			return;

		GetComponentInParent<ManageMission>().PreLaunchMission(this);
	}
}
