/*
 * Each time this object is enabled, it writes distance, top speed and the tool board's fuel to
 * PlayerPrefs and saves them to disk.
 */
using UnityEngine;

public class UIActive : MonoBehaviour
{
	private Transform myPlayer;
	public ToolBoard myTool;

	void Awake()
	{
		myPlayer = GameObject.Find ("Player").transform;
	}

	void OnEnable () {
		if (Config.DEBUG)
			Debug.Log ("Save PlayerPrefs : Kilometer " + Config.DistanceKM + " - Maxspeed " + Config.MaxSpeed + " - LastPos - Fuel");

		PlayerPrefs.SetFloat ("distancekm", Config.DistanceKM);
		PlayerPrefs.SetFloat ("maxspeed", Config.MaxSpeed);
		PlayerPrefs.SetFloat ("fuel", myTool.FillFuelCL);
		PlayerPrefs.Save ();
	}
}
