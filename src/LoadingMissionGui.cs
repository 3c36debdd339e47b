/*
 * Drives a timed pre-mission screen with two variants picked by the type argument of
 * showLoadingMission: a mission briefing (type 0) showing title, earned stars, star goals and
 * description, or a refuel screen (any other type) showing distance, top speed and found bonus
 * stars. Opening either variant resets the timers, shows the loading button and enables the
 * component. Update then animates trailing dots on the label and, after 3.8 seconds, disables
 * itself and swaps in the Go button. Closing goes through ManageDialog to hide the canvas and, for
 * refuel, resumes the audio paused on open.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingMissionGui : MonoBehaviour
{
	[Header("LOADING MISSION")]
    public Text NbMission;
    public Text NameMission;
    public Text goalScore3;
    public Text goalScore2;
    public Text goalScore1;
    public Text Label1;
    public Text Label2;
    public Text Label3;
    public Text Objective;
    public Text Loading;

    public Image Star1;
    public Image Star2;
    public Image Star3;

    public Sprite StarOn;
    public Sprite StarOff;

    public GameObject BtGo;
    public GameObject BtLoading;
    public GameObject UILoadingMission;
    public GameObject UIRefuel;

	[Header("REFUEL")]

	public Image foregroundProgress;
	public GameObject BtGoFUEL;
	public GameObject BtLoadingFUEL;
	public Text LoadingFUEL;

	public Text KMtext, Speedtext, Startext;

	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	float countLoading = 0;
	/// <summary>
	/// Reset to zero every 0.2 s and used only for the dot animation; countLoading above keeps the
	/// total time since the screen opened.
	/// </summary>
	float countLoading2 = 0;
	/// <summary>
	/// Animation phase 0..5, which gives 0,1,2,3,2,1 dots, so the ellipsis grows and shrinks once
	/// every 1.2 s.
	/// </summary>
	int StepLoading = 0;
	/// <summary>
	/// 0 selects the mission label and buttons, any other value the refuel ones; showLoadingMission
	/// sets it before enabling the component.
	/// </summary>
	int typeLoading = 0;

	void Update ()
	{
		countLoading += Time.deltaTime;
		countLoading2 += Time.deltaTime;

		// Ticks about five times per second whatever the frame rate; time past 0.2 s is dropped on
		// reset, so a tick can run slightly long.
		if(countLoading2 > 0.2f)
		{
			countLoading2 = 0;
			if(StepLoading == 0)
			{
				if(typeLoading == 0)
					Loading.text = FPLocalization.Instance.GetTS("loading");
				else
					LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps");
			}
			else if(StepLoading == 1)
			{
				if(typeLoading == 0)
					Loading.text = FPLocalization.Instance.GetTS("loading") + ".";
				else
					LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps") + ".";
			}
			else if(StepLoading == 2)
			{
				if(typeLoading == 0)
					Loading.text = FPLocalization.Instance.GetTS("loading") + "..";
				else
					LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps") + "..";
			}
			else if(StepLoading == 3)
			{
				if(typeLoading == 0)
					Loading.text = FPLocalization.Instance.GetTS("loading") + "...";
				else
					LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps") + "...";
			}
			else if(StepLoading == 4)
			{
				if(typeLoading == 0)
					Loading.text = FPLocalization.Instance.GetTS("loading") + "..";
				else
					LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps") + "..";
			}
			else if(StepLoading == 5)
			{
				if(typeLoading == 0)
					Loading.text = FPLocalization.Instance.GetTS("loading") + ".";
				else
					LoadingFUEL.text = FPLocalization.Instance.GetTS("refuel_caps") + ".";
			}

			StepLoading++;
			// Wraps after phase 5 so the dot-less phase follows the single-dot one.
			if(StepLoading > 5)
				StepLoading = 0;
		}

		// The NOADS or DEBUG flags skip the wait and reveal the Go button on the first frame.
		if(countLoading >= (3.8f) || Config.NOADS || Config.DEBUG)
		{
			// Disabling stops later Update calls, but the rest of this frame still runs, so the
			// refuel bar below gets one last fill.
			this.enabled = false;
			if(typeLoading == 0)
			{
				BtGo.SetActive(true); 
				BtLoading.SetActive(false);
			}
			else
			{
				BtGoFUEL.SetActive(true); 
				BtLoadingFUEL.SetActive(false);
			}
		}

		if(typeLoading == 1)
		{
			// Uses the same 3.8 s wait as the button reveal, e.g. at 1.9 s the bar is half full.
			foregroundProgress.fillAmount = countLoading / 3.8f;
		}
	}

	public void showLoadingMission(bool yes, int type)
	{
		// ManageDialog toggles the shared canvas and panel first; the rest of this method only
		// fills in content.
		GetComponentInParent<ManageDialog>().showLoadingMission(yes);

		typeLoading = type;
		if(!yes)
		{
			// Hiding always refreshes banners; the refuel variant also resumes the audio it paused
			// on open.
			IAS_Manager.RefreshBanners(0, 1, false, null);
			if(typeLoading != 0)
			{
				AudioListener.pause = false;
				ShowInt();
			}
			return;
		}

		if(typeLoading == 0)
		{
			UILoadingMission.SetActive(true);
			UIRefuel.SetActive(false);
				
			// Mission 41 reuses the title of mission 1 (index 0); any other id maps to index Id -
			// 1, e.g. id 7 reads index 6.
			if(Config.currentMISSION.Id == 1 || Config.currentMISSION.Id == 41)
			{
				NbMission.text = FPLocalization.Instance.ArrayStrings["level_titles"][0];
			}
			else
			{
				NbMission.text = FPLocalization.Instance.ArrayStrings["level_titles"][Config.currentMISSION.Id - 1];
			}

			NameMission.text = string.Empty;

			// Saved result for this mission: 0 lights no stars, 1 and 2 light that many, and any
			// other value lights all three.
			int StarWin = PlayerPrefs.GetInt("mission_" + Config.currentMISSION.Id.ToString(), 0);
			if(StarWin == 0)
			{
				Star1.sprite = StarOff;
				Star2.sprite = StarOff;
				Star3.sprite = StarOff;
			}
			else if(StarWin == 1)
			{
				Star1.sprite = StarOn;
				Star2.sprite = StarOff;
				Star3.sprite = StarOff;
			}
			else if(StarWin == 2)
			{
				Star1.sprite = StarOn;
				Star2.sprite = StarOn;
				Star3.sprite = StarOff;
			}
			else
			{
				Star1.sprite = StarOn;
				Star2.sprite = StarOn;
				Star3.sprite = StarOn;
			}

			// Some mission types, with a given opt1, replace the numeric third-star goal with a
			// fixed condition; every other case joins message, comparison sign, localized number
			// and unit.
			if(Config.currentMISSION.Type == 5 && Config.currentMISSION.opt1 == 0f)
				goalScore3.text = ": " + FPLocalization.Instance.GetTS("no_rings_touched");
			else if(Config.currentMISSION.Type == 5 && Config.currentMISSION.opt1 == 1f)
				goalScore3.text = ": No Grass touched";
			else if(Config.currentMISSION.Type == 19 && Config.currentMISSION.opt1 == 1f)
				goalScore3.text = ": Don't hurt the wolves";
			else if(Config.currentMISSION.Type == 36)
				goalScore3.text = ": " + FPLocalization.Instance.GetTS("landing_backwards");
			else if(Config.currentMISSION.Type == 39)
				goalScore3.text = ": " + FPLocalization.Instance.GetTS("correct_side_up");
			else
				goalScore3.text = ": " + Config.currentMISSION.starmsg + " " + Config.currentMISSION.starsigne3 + " " + FPLocalization.Instance.NumberToLocalizedString(Config.currentMISSION.star3.ToString()) + " " + Config.currentMISSION.starunite;

			goalScore2.text = ": " + Config.currentMISSION.starmsg + " " + Config.currentMISSION.starsigne2 + " " + FPLocalization.Instance.NumberToLocalizedString(Config.currentMISSION.star2.ToString()) + " " + Config.currentMISSION.starunite;
			goalScore1.text = ": " + FPLocalization.Instance.GetTS("achive_the_mission");
				
			// Same remapping as the title, so mission 41 (tab 40) shares mission 1's description;
			// entry 0 is the objective and entries 1 to 3 the labels.
			int tab = Config.currentMISSION.Id - 1;
			if(tab == 40)
				tab = 0;
			Label1.text = FPLocalization.Instance.ArrayStrings["level_description_" + tab][1];
			Label2.text = FPLocalization.Instance.ArrayStrings["level_description_" + tab][2];
			Label3.text = FPLocalization.Instance.ArrayStrings["level_description_" + tab][3];
				
			Objective.text = FPLocalization.Instance.ArrayStrings["level_description_" + tab][0];

			// Restarting the timers makes every opening wait the full 3.8 s, starting from the
			// dot-less phase.
			countLoading = 0;
			countLoading2 = 0;
			StepLoading = 0;
			BtGo.SetActive(false);
			BtLoading.SetActive(true);

			this.enabled = true;
		}
		else
		{
			// Stays paused until showLoadingMission(false, nonzero type) clears it.
			AudioListener.pause = true;

			UILoadingMission.SetActive(false);
			UIRefuel.SetActive(true);

			KMtext.text = FPLocalization.Instance.GetTS("total_dist") + " " + FPLocalization.Instance.NumberToLocalizedString(Config.DistanceKM.ToString("F1")) + " " + FPLocalization.Instance.GetTS("km");
			// Speed is MaxSpeed scaled by SpeedAdjust and rounded to a whole number; the distance
			// above keeps one decimal.
			Speedtext.text = FPLocalization.Instance.GetTS("max_speed_tips") + " " + FPLocalization.Instance.NumberToLocalizedString((Config.MaxSpeed * Config.SpeedAdjust).ToString("F0")) + " " + FPLocalization.Instance.GetTS("km/h");
			Startext.text = FPLocalization.Instance.GetTS("bonus_stars_tips") + " " + FPLocalization.Instance.NumberToLocalizedString(PlayerPrefs.GetInt("findstars", 0).ToString()) + FPLocalization.Instance.NumberToLocalizedString(" / 10");

			countLoading = 0;
			countLoading2 = 0;
			StepLoading = 0;
			BtGoFUEL.SetActive(false);
			BtLoadingFUEL.SetActive(true);

			this.enabled = true;
		}
	}

	void ShowInt()
	{
		// Makes the counter odd: an even value goes up by one and an odd value is left alone, e.g.
		// 4 becomes 5 while 5 stays 5.
		if((Config.nbMissionRefuel % 2) == 0)
			Config.nbMissionRefuel++;
	}
}
