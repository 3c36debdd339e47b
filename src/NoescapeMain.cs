using UnityEngine;

/// <summary>
/// No-escape mission, on the object named "Mission": crash the gangsters' cars (AIMain) before
/// one of them gets away. Config.currentScore counts the crashed ones. NoEscapeRocket and
/// NoEscapeMagnet are the same with their own count.
/// </summary>
public class NoescapeMain : MonoBehaviour
{
	private ManageMission myManageMission;
	private float timeMission;
	private bool isDone;

	/// <summary>
	/// Gangsters to crash to win.
	/// </summary>
	protected virtual int nbToCrash
	{
		get { return 3; }
	}

	void Awake()
	{
		myManageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		Config.currentScore = 0;
		timeMission = 0;
		isDone = false;
	}

	void Update()
	{
		// The time of the mission counts only while playing, not before the first move nor in
		// pause.
		if(!isDone && Config.Step == Config.stepInGame)
		{
			timeMission += Time.deltaTime;
		}
	}

	/// <summary>
	/// A gangster crashed.
	/// </summary>
	public void isOUT(bool yes)
	{
		if(!yes || !isPlaying())
			return;

		Config.currentScore++;

		if(Config.currentScore >= nbToCrash)
		{
			isDone = true;

			// Less time is better: 3 stars at or under star3, 2 at or under star2, else 1.
			if(timeMission <= Config.currentMISSION.star3)
			{
				Config.winNbStar = 3;
			}
			else if(timeMission <= Config.currentMISSION.star2)
			{
				Config.winNbStar = 2;
			}
			else
			{
				Config.winNbStar = 1;
			}

			myManageMission.WinMission();
		}
	}

	/// <summary>
	/// A gangster got away.
	/// </summary>
	public void finishOK()
	{
		if(!isPlaying())
			return;

		isDone = true;
		myManageMission.LostMission();
	}

	/// <summary>
	/// The cars keep driving after the end, so an outcome counts only once, and only while the
	/// mission is still on (not after the copter crashed: step 6).
	/// </summary>
	bool isPlaying()
	{
		return !isDone && Config.MissionStep == Config.mstepInGame && Config.Step != Config.stepFinFailed;
	}
}
