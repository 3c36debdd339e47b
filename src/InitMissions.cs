using System.Collections.Generic;

/// <summary>
/// Builds Config.AllMissions once per app run (StartUp.Start). The Id is the mission's ID on its
/// StartMission marker and names its prefab, "mission/M" + Id + "-prefab".
/// </summary>
public static class InitMissions
{
	public static void setAllMissions()
	{
		Config.AllMissions = new List<OneMission>();

		Config.AllMissions.Add(TimeMission(1, Config.typeTutorial, 150, 90, false));
		Config.AllMissions.Add(TimeMission(2, Config.typeNoEscape, 100, 60, false));
		Config.AllMissions.Add(TimeMission(3, Config.typeNoEscapeRocket, 75, 45, true));
		Config.AllMissions.Add(TimeMission(4, Config.typeNoEscapeMagnet, 100, 60, true));
	}

	/// <summary>
	/// Star goals in seconds, less is better: star3 must be under star2.
	/// </summary>
	static OneMission TimeMission(int id, int type, float star2, float star3, bool hasSB)
	{
		OneMission mission = new OneMission();
		mission.Id = id;
		mission.Type = type;
		mission.opt1 = 0;
		mission.opt2 = 0;
		mission.star2 = star2;
		mission.star3 = star3;
		mission.starmsg = "Time";
		mission.starsigne2 = "<";
		mission.starsigne3 = "<";
		mission.starunite = "sec";
		mission.HasSB = hasSB;
		return mission;
	}
}
