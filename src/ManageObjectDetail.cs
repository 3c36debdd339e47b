using UnityEngine;

/// <summary>
/// Turns a listed group of GameObjects on or off as the object named "Player" crosses
/// Config.ObjectDistance times DistanceMult from this transform.
/// </summary>
public class ManageObjectDetail : MonoBehaviour
{
	private Transform player;
	private Transform thisTransform;

	private bool isActive = false;
	public GameObject[] allActive;

	public float DistanceMult = 1f;

	void Start ()
	{
		thisTransform = transform;
		player = GameObject.Find ("Player").transform;
		// Starting as true means a far player disables the group on the first checked frame, while
		// a near one toggles nothing.
		isActive = true;
	}

	void Update ()
	{
		if (!Config.refreshObjectQuality)
			return;

		float dist = GarnonoUtils.DistanceFast(player.position, thisTransform.position);

		if (!isActive && dist < Config.ObjectDistance * DistanceMult)
		{
			isActive = true;
			ActiveAll (true);
		}
		else if (isActive && dist >= Config.ObjectDistance * DistanceMult)
		{
			isActive = false;
			ActiveAll (false);
		}
	}

	void ActiveAll (bool active)
	{
		foreach (GameObject obj in allActive)
		{
			obj.SetActive(active);
		}
	}
}
