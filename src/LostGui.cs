/*
 * Shows the failure dialog one second after showLost(true), with retry or respawn wording chosen
 * from Config.MissionStep, a sound, a fail message and an ad square in the top-left corner;
 * showLost(false) hides it.
 */
using UnityEngine;

public class LostGui : MonoBehaviour 
{
	public UnityEngine.UI.Text myRetry;
	public GameObject myBTAbortMission;
	
	Write myWrite;
	
	public GameObject IASi6;
	private GUITexture i6Ads;

	void Awake()
	{
		// Cached once so ShowLostDialog can write the failure message.
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public void showLost(bool yes)
	{
		if(yes)
		{
			Invoke("ShowLostDialog", 1.0f);
		}
		else
		{
			GetComponentInParent<ManageDialog>().showLost(false);
			IASi6.SetActive(false);
			ShowInt();
		}
	}

	void ShowLostDialog()
	{
		GetComponentInParent<ManageDialog>().showLost(true);

		// A nonzero step offers abort plus retry; step 0 offers respawn only.
		if(Config.MissionStep != 0)
		{
			myBTAbortMission.SetActive(true);
			myRetry.text = FPLocalization.Instance.GetTS("retry_mission");
		}
		else
		{
			myBTAbortMission.SetActive(false);
			myRetry.text = FPLocalization.Instance.GetTS("respawn");
		}

		GetComponent<AudioSource>().Play();
		
		myWrite.ecrireMission(FPLocalization.Instance.GetTS("mission_fail"), 1);

		i6Ads = (GUITexture)IASi6.GetComponent(typeof(GUITexture));
		float Width = 250 * Config.WidthRatio;
		// GUITexture insets count up from the bottom, so this sits 6 units in from the top-left;
		// e.g. ratio 1 and height 720 give y = 464.
		i6Ads.pixelInset = new Rect(6*Config.WidthRatio, Screen.height-Width - Config.WidthRatio * 6, Width, Width);

		IASi6.SetActive(true);
	}

	public void onClick_Home()
	{
		// Static flags outlive scene loads, so they are cleared before the menu loads.
		LigtoFastTraffic.desibleSpawn = false;
		LigtoFastTraffic.inMission = false;
		Application.LoadLevel("menu");
	}

	void ShowInt()
	{
	}
}
