/*
 * Awake loads device, display and saved player settings into Config once. It then makes sure the
 * shared prefabs exist and can spawn the chosen helicopter at its saved pose. Start sets up
 * missions once. Within one object Awake runs before Start, so Config is already filled when
 * missions are set.
 */
using UnityEngine;
using System;

/// <summary>
/// Runs in each scene that has it. The isInitialized block runs once per app run because Config
/// statics persist. The shared objects and the player spawn are checked on every load.
/// </summary>
public class StartUp : MonoBehaviour {
	public bool initCAR;
	public int MapN;
	public Vector3 defPos;
	
	void Start ()
	{
		if (!Config.missionsInit)
		{
			InitMissions.setAllMissions();
			Config.missionsInit = true;
		}
	}
	
	void Awake ()
	{
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		
		if (!Config.isInitialized)
		{
			// On first launch only, the seconds elapsed since a fixed reference date are stored as
			// a string.
			if( !PlayerPrefs.HasKey("secfirstlaunch") )
			{
				PlayerPrefs.SetString ("secfirstlaunch", (System.DateTime.UtcNow - new System.DateTime (2010, 1, 1)).TotalSeconds.ToString ());
				PlayerPrefs.Save ();
			}
			
			// A value of -1 is SleepTimeout.NeverSleep, which keeps the screen on.
			Screen.sleepTimeout = -1;

			QualitySettings.SetQualityLevel (1, true);
			Application.targetFrameRate = 60;

			// Width and height are taken as the long and short sides, so the checks below hold in
			// either orientation.
			int width = Mathf.Max (Screen.width, Screen.height);
			int height = Mathf.Min (Screen.width, Screen.height);

			//NO Retina = 149 exactly...
			if (Application.platform == RuntimePlatform.WindowsEditor)
			{
				Config.screenDPI = 149f;
			}
			else
			{
				Config.screenDPI = Screen.dpi;
			}

			// The device class comes from physical width. For example, 1280 pixels at 149 dpi is
			// about 8.6 inches, which counts as a tablet. Widths from 4 to 5.5 inches count as a
			// mini tablet. A zero DPI skips the inch test, and only screens narrower than 700
			// pixels become Mini.
			if (width >= 1280 && Config.screenDPI != 0f)
			{
				float screenInch = width / Config.screenDPI;
				if (screenInch > 5.5f)
				{
					Config.Tablette = true;
				}
				else if (screenInch >= 4.0f)
				{
					Config.MiniTablette = true;
				}
			}
			else if (width < 700)
			{
				Config.Mini = true;
			}
			
			if (Config.DEBUG)
				GarnonoUtils.Log ("Mini : " + Config.Mini + " - Tablette : " + Config.Tablette + " - MiniTablette : " + Config.MiniTablette + " - DPI : " + Screen.dpi + "(" + Screen.width + ")");
			
			float ratio = (float)width / (float)height;
			
			// WidthRealRatio uses FictifWidth before it is adjusted below.
			Config.WidthRealRatio = width / Config.FictifWidth;
			
			// Screens wider than 1.82:1 keep the virtual height and widen the virtual width; all
			// others keep the width and derive the height. For example, 2400x1080 gives a ratio of
			// about 2.22, so it takes the first branch.
			if (ratio > 1.82f)
			{
				Config.FictifWidth = Config.FictifHeight * width / height;
			}
			else
			{
				Config.FictifHeight = Config.FictifWidth * height / width;
			}
			
			Config.WidthRatio = width / Config.FictifWidth;
			Config.HeightRatio = height / Config.FictifHeight;
			
			// The real ratio assumes a 480-pixel reference height, so a 1080-pixel height gives
			// 2.25.
			Config.HeightRealRatio = height / 480f;
			
			Config.STARS = PlayerPrefs.GetInt ("stars", 0);
			
			Config.CAR = PlayerPrefs.GetInt ("car", 1);
			
			float r = PlayerPrefs.GetFloat ("color-r", 124f / 255f);
			float g = PlayerPrefs.GetFloat ("color-g", 0);
			float b = PlayerPrefs.GetFloat ("color-b", 0);
			
			Config.COLORCAR = new Color (r, g, b);
			
			Config.MaxSpeed = PlayerPrefs.GetFloat ("maxspeed", 0f);
			Config.DistanceKM = PlayerPrefs.GetFloat ("distancekm", 0f);
			
			if (PlayerPrefs.GetInt ("lowfps", 0) == 0)
			{
				Config.LOW_FPS = false;
			}
			else
			{
				Config.LOW_FPS = true;
			}
			
			if (PlayerPrefs.GetInt ("lefthand", 0) == 0)
			{
				Config.leftHand = false;
			}
			else
			{
				Config.leftHand = true;
			}
			
			// NOADS ends true whatever is stored, and the key is written as 1 when it was not
			// already.
			if (PlayerPrefs.GetInt ("nosda", 0) == 1)
			{
				Config.NOADS = true;
			}
			else
			{
				PlayerPrefs.SetInt ("nosda", 1);
				PlayerPrefs.Save ();
				Config.NOADS = true;
			}
			
			Config.PadMode = PlayerPrefs.GetInt ("pad", 0);
			Config.Quality = PlayerPrefs.GetInt ("quality", 1);
			
			if (PlayerPrefs.GetInt ("tutorial", 1) == 1)
			{
				Config.missionTutorial = true;
			}
			else
			{
				Config.missionTutorial = false;
			}
			
			if (PlayerPrefs.GetInt ("muteall", 0) == 0)
			{
				Config.muteAll = false;
				AudioListener.pause = false;
			}
			else
			{
				Config.muteAll = true;				
				AudioListener.pause = true;
			}
			
			if (PlayerPrefs.GetInt ("mutemusic", 0) == 0)
			{
				Config.muteMusic = false;
			}
			else
			{
				Config.muteMusic = true;
			}
			
			if (PlayerPrefs.GetInt ("forcelowfps", 0) == 0)
			{	
				Config.forceLOWFPS = false;
			}
			else
			{
				Config.forceLOWFPS = true;
			}
			
			LoadPub ();
			
			Config.guiskin = Resources.Load ("MainGui") as GUISkin;
			CosSinFast.InitTab ();
			// This is set last, so any later Awake skips the whole block.
			Config.isInitialized = true;
		}
		
		if (Config.DEBUG)
			Debug.Log ("LOW FPS : " + Config.LOW_FPS);
		
		// Lookups by name prevent duplicates when scenes reload. Each spawned copy is renamed so
		// that later lookups by that name match.
		if (!GameObject.Find ("ClicButton"))
		{
			(Instantiate (Resources.Load ("ClicButton")) as GameObject).name = "ClicButton";
		}
		
		if (!GameObject.Find ("IASController"))
		{
			(Instantiate (Resources.Load ("IASController")) as GameObject).name = "IASController";
		}
		
		if (!GameObject.Find ("Admob"))
		{
			(Instantiate (Resources.Load ("Admob")) as GameObject).name = "Admob";
		}
		
		if (initCAR)
		{
			// The saved position and rotation are keyed by map number and fall back to defPos and
			// a zero rotation. The spawned instance is named "Player", the name other components
			// look up.
			Vector3 lastpos = new Vector3 (PlayerPrefs.GetFloat ("lastposx" + MapN, defPos.x), PlayerPrefs.GetFloat ("lastposy" + MapN, defPos.y), PlayerPrefs.GetFloat ("lastposz" + MapN, defPos.z));
			Vector3 lastrot = new Vector3 (PlayerPrefs.GetFloat ("lastrotx" + MapN, 0f), PlayerPrefs.GetFloat ("lastroty" + MapN, 0f), PlayerPrefs.GetFloat ("lastrotz" + MapN, 0f));
			
			(Instantiate (Resources.Load ("heli/Heli" + Config.CAR), lastpos, Quaternion.Euler(lastrot)) as GameObject).name = "Player";
			
			Config.refreshObjectQualityTime = 999f;
		}
	}

	void LoadPub ()
	{
		Config.PubProvider = PlayerPrefs.GetInt ("pubprovider", 0);
	}
}
