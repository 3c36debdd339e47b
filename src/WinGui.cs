using UnityEngine;

/// <summary>
/// Mission-complete dialog; it also saves the stars the mission earned.
/// </summary>
public class WinGui : MonoBehaviour
{
	Write myWrite;

	void Awake()
	{
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
	}

	public void showWin(bool yes)
	{
		GetComponentInParent<ManageDialog>().showWin(yes);

		if(yes)
		{
			SaveStars();
			myWrite.ecrireMission(FPLocalization.Instance.GetTS("mission_complete"), 0);
		}
	}

	void SaveStars()
	{
		// A mission keeps its best result, and only the stars above the old best are added to the
		// total, so replaying a mission never counts the same star twice.
		string key = "mission_" + Config.currentMISSION.Id.ToString();
		int oldStars = PlayerPrefs.GetInt(key, 0);

		if(Config.winNbStar > oldStars)
		{
			PlayerPrefs.SetInt(key, Config.winNbStar);
			Config.STARS += Config.winNbStar - oldStars;
			PlayerPrefs.SetInt("stars", Config.STARS);
			PlayerPrefs.Save();
		}
	}
}
