/*
 * Enables or disables scene objects by their distance from the object named "Main Camera", on
 * every frame where Config.refreshObjectQuality is set. Each DistanceObject within
 * Config.ObjectDistance is enabled and the rest are disabled. DistanceObjectMini objects use a
 * third of that range. DistanceObjectMission objects are handled only when no mission step is
 * active. All three arrays are gathered once in Awake.
 */
using UnityEngine;

public class ManageObject : MonoBehaviour
{
	private Transform player;

	private DistanceObject[] allObjects;
	private DistanceObjectMini[] allObjectsMini;
	private DistanceObjectMission[] allObjectsMission;
	public int objectActive = 0;
	public int objectTotal = 0;

	public int objectMiniTotal = 0;
	public int objectMiniActive = 0;

	void Awake ()
	{
		// FindObjectsOfType returns only active objects, so anything inactive at Awake is never
		// managed later.
		allObjects = FindObjectsOfType(typeof(DistanceObject)) as DistanceObject[];
		objectTotal = allObjects.Length;

		allObjectsMini = FindObjectsOfType(typeof(DistanceObjectMini)) as DistanceObjectMini[];
		objectMiniTotal = allObjectsMini.Length;

		allObjectsMission = FindObjectsOfType(typeof(DistanceObjectMission)) as DistanceObjectMission[];

		player = GameObject.Find ("Main Camera").transform;
	}

	void Update ()
	{
		// The whole pass is skipped unless both regular and mini objects exist, so mission objects
		// are left alone too.
		if(objectTotal>0 & objectMiniTotal>0)
		{
			if (!Config.refreshObjectQuality)
				return;

			objectActive = 0;
			foreach (DistanceObject objDist in allObjects)
			{
				float dist = GarnonoUtils.DistanceFast(objDist.transform.position, player.position);
				if (dist > Config.ObjectDistance)
				{
					objDist.gameObject.SetActive (false);
				}
				else
				{
					objDist.gameObject.SetActive (true);
					objectActive++;
				}
			}

			objectMiniActive = 0;
			foreach (DistanceObjectMini objDistMini in allObjectsMini)
			{
				float distmini = GarnonoUtils.DistanceFast(objDistMini.transform.position, player.position);
				if (distmini > Config.ObjectDistance / 3f)
				{
					objDistMini.gameObject.SetActive (false);
				}
				else
				{
					objDistMini.gameObject.SetActive (true);
					objectMiniActive++;
				}
			}

			if (Config.MissionStep == Config.mstepNone)
			{
				foreach (DistanceObjectMission objDist in allObjectsMission)
				{
					float distmiss = GarnonoUtils.DistanceFast(objDist.transform.position, player.position);
					if (distmiss > Config.ObjectDistance)
					{
						objDist.gameObject.SetActive (false);
					}
					else
					{
						objDist.gameObject.SetActive (true);
					}
				}
			}
		}
	}
}
