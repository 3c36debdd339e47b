using UnityEngine;

/// <summary>
/// The fuel, in seconds of play. UIActive saves it as "fuel"; when it runs out, the refuel break
/// starts.
/// </summary>
public class ToolBoard : MonoBehaviour
{
	public float FillFuelCL;

	// A full tank: 10 minutes of play.
	private const float fuelFull = 600f;

	void Awake()
	{
		FillFuelCL = PlayerPrefs.GetFloat("fuel", fuelFull);
	}

	void Update()
	{
		if(Config.Step != Config.stepInGame)
			return;

		if(FillFuelCL > 0)
		{
			FillFuelCL -= Time.deltaTime;
			if(FillFuelCL < 0)
			{
				FillFuelCL = 0;
			}
		}

		// The refuel break ends in free flight (onClickLoadingRefuelEnd sets MissionStep 0), so an
		// empty tank waits for the mission to end before it is taken.
		if(FillFuelCL <= 0 && Config.MissionStep == 0)
		{
			FillFuelCL = fuelFull;
			GameObject.Find("Missions").GetComponent<ManageMission>().LoadingRefuel();
		}
	}
}
