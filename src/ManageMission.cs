/*
 * Runs the mission life cycle of the helicopter scene. A mission starts from a marker (a
 * StartMission child of this object), goes through loading and launch, and ends in win, loss,
 * abort or retry, then returns to free flight with the markers shown again. Scene objects are
 * found by name in Awake, and progress is kept in the static Config.Step and Config.MissionStep,
 * which later calls test to pick their branch. lastPos and lastRot hold the return point that
 * SpawnCar restores on request. SetupMission saves camera and speed values on launch and
 * ClearMission restores them, so each launch must be paired with a clear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManageMission : MonoBehaviour {
	
	/// <summary>
	/// Every StartMission under this object, gathered once in Awake; SpawnCar searches it for the
	/// nearest respawn and ActiveAllMissions toggles it.
	/// </summary>
	StartMission[] allMission ;
	public Material StarOn ;
	public Material StarOff ;
	PlayerMoveCopter2 playerMove ;
	
	LoadingMissionGui myLoadingMissionGui ;
	WinGui myWinGui ;
	LostGui myLostGui ;
	public StartMission currentMissionStart ;
	
	GameObject allControl;
	Quaternion lastRot ;
	Vector3 lastPos ;
	Transform myPlayer ;
	Write myWrite ;
	MapGui myMap;
	HelicopterController myCarControl;
	StarsMain starsMain  ;
	
	/// <summary>
	/// Saved star count per mission, indexed by position in Config.AllMissions rather than by
	/// mission ID; callers convert an ID with GarnonoUtils.MissionGetPosFromId first, as MapGui
	/// does when drawing stars.
	/// </summary>
	public int[] tabStar ;
	
	CameraMove myCam;
	
	GameObject secondButton;
	
	public GameObject Radar1 ;
	public GameObject Radar2 ;
	public GameObject Radar3 ;
	
	public StartMission TutorialMission ;
	
	[Header("DEBUG")]
	public bool DirectLaunch ;
	public StartMission TestMission ;
	public bool DontSpawnMission;
	public bool DirectWin ;
	public bool DirectLost ;
	public bool forceTutorial ;
	
	ManageGUI myGui;
    public PauseGui pause;

	public GameObject hangarPad;
    public Transform HangarPos;
    
	
	void Awake()
	{
		Config.toMenu = true ;
		
		if(forceTutorial)
		{
			Config.missionTutorial = true ;
		}
		
		// Every lookup below is by exact scene object name, so a renamed object makes Find return
		// null and the following GetComponent call throw.
		myMap = GameObject.Find("MapButton").GetComponent<MapGui>();
		
		allMission = GetComponentsInChildren<StartMission>();
		myPlayer = GameObject.Find("Player").transform;
		playerMove = (PlayerMoveCopter2)myPlayer.GetComponent( typeof( PlayerMoveCopter2 ) );
		myLoadingMissionGui = GameObject.Find("LoadingMissionBox").GetComponent<LoadingMissionGui>();
		myWinGui = GameObject.Find("WinBox").GetComponent<WinGui>();
		myLostGui = GameObject.Find("LostBox").GetComponent<LostGui>();
		
		allControl = GameObject.Find("AllControls");

		 myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		 myCarControl = myPlayer.GetComponent<HelicopterController>();
		 
		 starsMain = GameObject.Find("MainStars").GetComponent<StarsMain>();
		 
		 myCam = (CameraMove)GameObject.Find("Main Camera").GetComponent( typeof( CameraMove ) );
		 
		 
		 secondButton = GameObject.Find("SecondButton");
		 
		 myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		 
		 // One slot per configured mission, filled from PlayerPrefs by SetStarTab.
		 tabStar = new int[Config.AllMissions.Count] ;
		 SetStarTab() ;
        
        IAS_Manager.RefreshBanners(0, 1, false, null);
        GameObject.Find("IASAdvertWinLost").SetActive(false);
        
        // The garage message countdown only starts for a player who has neither been shown the
        // message nor visited the garage.
        if(!GarageAnalytics.showedGarage & !GarageAnalytics.visitedGarage)
        {
            canWait = true;
        }
		
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		WaitGarageMessage() ;
	}
	
	
	/// <summary>
	/// Counts GarageAnalytics.gameplayTime down by frame time and, once it reaches zero or below,
	/// shows the garage message; clearing canWait makes this happen a single time.
	/// </summary>
	void WaitGarageMessage()
	{
		if(canWait)
		{
			if(GarageAnalytics.gameplayTime > 0 ) 
			{
				GarageAnalytics.gameplayTime -= Time.deltaTime;
			}
			else
			{
				showGarageMessage();
				canWait = false;
			}
		}
	}
	
	public void showGarageMessage()
	{
		garageMessage.SetActive(true);
		GarageAnalytics.ShowMessage();
		canWait = false;
	}
	
	public void clickOk()
	{
		GarageAnalytics.messageOk();
	}
	
	public void clickCancel()
	{
		garageMessage.SetActive(false);
		GarageAnalytics.messageCancel();
	}
	
	public GameObject garageMessage ;
	public GameObject garageButton;
	public bool reselectMission ;
	public int prevMission ;
	
	public float timeToShow ;
	public bool canWait ;
	
	
	/// <summary>
	/// Chooses how the scene starts, in priority order: the debug direct launch, then the tutorial
	/// mission, then normal free flight unless DontSpawnMission is set; the first two return right
	/// after launching, so no spawn follows them.
	/// </summary>
	void Start()
	{
		if(DirectLaunch)
		{
		
			currentMissionStart = TestMission ;
		
		 	// Config.AllMissions is indexed by position, so the ID is converted first; the same
		 	// lookup is repeated in the tutorial branch and in PreLaunchMission.
		 	int missionIndex = GarnonoUtils.MissionGetPosFromId( currentMissionStart.ID );
		 
		 	Config.currentMISSION = Config.AllMissions[ missionIndex ]; 
		 	
		 	Config.nbMission = currentMissionStart.nbMission;
		 
		 	// Debug shortcuts end the test mission five seconds after launch; if both flags are
		 	// set, both calls are scheduled for the same time.
		 	if(DirectWin)
		 	{
		 		Invoke("WinMission" , 5f );
		 	}
		 	if(DirectLost)
		 	{
		 		Invoke("LostMission" , 5f );
		 	}
		
			onClickLaunchMission();
			return ;
		}
		
		if(Config.missionTutorial)
		{
			currentMissionStart = TutorialMission ;
			
			int missionIndex = GarnonoUtils.MissionGetPosFromId( currentMissionStart.ID );
		 	
		 	Config.currentMISSION = Config.AllMissions[ missionIndex ]; 
		 	
		 	Config.nbMission = currentMissionStart.nbMission;
		 	
			onClickLaunchMission();
			return ;
		}
		
		if(!DontSpawnMission)
		{
			if(!Config.spawnHangar)
			{
				SpawnCar(null , false);
			}
			else
			{
                // SpawnCar(null, true) reads lastPos and lastRot, so the hangar pose must be
                // stored there before the call.
                lastPos = HangarPos.position;
                lastRot = HangarPos.rotation;
                
				SpawnCar(null,true);
				// The hangar request is one-shot: it is cleared after use, so later scene starts
				// spawn at the nearest marker.
				Config.spawnHangar = false;
			}
			
		}
	}
	
	/// <summary>
	/// Reads each mission's stars from the key "mission_" plus its Id, defaulting to 0 for missions
	/// never saved; ActiveAllMissions(true) runs this again so stars earned in a mission show when
	/// the markers return.
	/// </summary>
	void SetStarTab()
	{
		for(int i = 0 ; i < Config.AllMissions.Count; i++)
		{
			int nbStar = PlayerPrefs.GetInt("mission_" + Config.AllMissions[i].Id.ToString() , 0 );
			tabStar[i] = nbStar ;
		}
	}

    /// <summary>
    /// Suffix for the saved pose keys in SetPositionPrefs, giving each map its own saved pose.
    /// </summary>
    public int mapN;
	public void PreLaunchMission(StartMission thisMission)
	{
	    // Counts entries per mission under "MissionEnter" plus its ID: the first entry writes 1,
	    // and later ones read the value and add one.
	    if(PlayerPrefs.HasKey("MissionEnter" + thisMission.ID))
	    {
	        int enterInMission = PlayerPrefs.GetInt("MissionEnter" + thisMission.ID);
	        
	        enterInMission++;
	        
	        PlayerPrefs.SetInt("MissionEnter" + thisMission.ID, enterInMission);
	    }
	    else
	    {
	        PlayerPrefs.SetInt("MissionEnter" + thisMission.ID, 1);
	    }
	    
		
		// Controls and GUI are hidden and both steps set to loading before the two-second delay,
		// so input stops at once while the sound plays.
		allControl.SetActive(false);
		Config.showGUI = false ;
		Config.MissionStep = Config.mstepLoading ;
		Config.Step = Config.stepLoadingMission ;
		
		GetComponent<AudioSource>().Play();
		
		currentMissionStart = thisMission ;
		
		int missionIndex = GarnonoUtils.MissionGetPosFromId( thisMission.ID );
		 
		Config.currentMISSION = Config.AllMissions[ missionIndex ]; 
		
		Config.nbMission = thisMission.nbMission;
		
		
		playerMove.Reset() ; 
		
		
		
		// If the player aborts while Config.Step is still stepLoadingMission, onClickAbortMission
		// cancels this pending call.
		Invoke("LaunchLoadingMission" , 2f );
		
		// This pose is the return point for an abort during loading; LaunchLoadingMission captures
		// it again when the delay ends.
		lastRot = myPlayer.rotation ;
		lastPos = myPlayer.position ;

        // Saves the chosen mission's respawn point, not the player's current pose.
        SetPositionPrefs();
	}

    /// <summary>
    /// Garage counterpart of PreLaunchMission: it does the same hiding and two-second delay, but
    /// leaves Config.Step and MissionStep unchanged and records no mission.
    /// </summary>
    public void PreLaunchGarage()
    {
        allControl.SetActive(false);
        Config.showGUI = false;
        
        GetComponent<AudioSource>().Play();
        
        playerMove.Reset();
        
        Invoke("LaunchLoadingGarage", 2f);
        
        lastRot = myPlayer.rotation;
        lastPos = myPlayer.position;
    }
    
    void LaunchLoadingGarage()
    {
        lastRot = myPlayer.rotation;
        lastPos = myPlayer.position;
        myCarControl.StopSounds();
        myWrite.Clear();
        
        pause.onClick_Garage();
    }
    
	public void SetPositionPrefs()
	{
		Transform respawn = currentMissionStart.ReSpawn;
		
	    // Rotation is stored as Euler angles, so each pose takes six float keys.
	    PlayerPrefs.SetFloat("lastposx" + mapN, respawn.position.x);
		PlayerPrefs.SetFloat("lastposy" + mapN, respawn.position.y);
		PlayerPrefs.SetFloat("lastposz" + mapN, respawn.position.z);
		
		PlayerPrefs.SetFloat("lastrotx" + mapN, respawn.eulerAngles.x);
		PlayerPrefs.SetFloat("lastroty" + mapN, respawn.eulerAngles.y);
		PlayerPrefs.SetFloat("lastrotz" + mapN, respawn.eulerAngles.z);
	}
	
	/// <summary>
	/// Runs from the Invoke in PreLaunchMission; it stops helicopter sounds and shows the loading
	/// screen in mode 0.
	/// </summary>
	void LaunchLoadingMission()
	{
		lastRot = myPlayer.rotation ;
		lastPos = myPlayer.position ;
		myCarControl.StopSounds();
		myLoadingMissionGui.showLoadingMission(true, 0 );
		myWrite.Clear();
	}
	
	/// <summary>
	/// Starts the mission itself: it places the helicopter at SpawnStart, hides every marker, sets
	/// the in-game steps and applies the mission's overrides. currentMissionStart must already be
	/// set by Start, PreLaunchMission or an earlier launch.
	/// </summary>
	public void onClickLaunchMission()
	{
		playerMove.Repair();
		myPlayer.rotation = currentMissionStart.SpawnStart.rotation ;
		myPlayer.position = currentMissionStart.SpawnStart.position ;
		myLoadingMissionGui.showLoadingMission(false,0);
		
		ActiveAllMissions(false) ;
		
		Config.Step = Config.stepInGameButNotReady ;
		Config.MissionStep = Config.mstepInGame ;
		
		allControl.SetActive(true);
		Config.showGUI = true ;
		
		
		// 999 is above ManageQuality's one-second refresh period, so its next Update raises
		// Config.refreshObjectQuality at once instead of waiting.
		Config.refreshObjectQualityTime = 999 ;
		
		
		if(!DirectLaunch)
		{
			// The prefab is loaded from Resources at "mission/M" plus the ID plus "-prefab"; the
			// debug direct launch skips this.
			GameObject missionPrefab = (GameObject)GameObject.Instantiate ( Resources.Load ("mission/M" + currentMissionStart.ID + "-prefab"));
			// Renamed to drop the "(Clone)" suffix that Instantiate adds, because ClearMission
			// finds the instance by this exact name to destroy it.
			missionPrefab.name = "M" + currentMissionStart.ID + "-prefab" ;
		}
		
		
		// Saves the current speed and camera values before overriding them; the
		// SetupMission(false) call in ClearMission puts them back.
		SetupMission(true) ;
		
		myMap.isActive = false ;
		garageButton.SetActive(false);
	}
	
	/// <summary>
	/// During loading, abort cancels the pending launch and returns to lastPos. In a running
	/// mission it respawns at that mission's ReSpawn and clears the mission. Otherwise it respawns
	/// at the nearest marker.
	/// </summary>
	public void onClickAbortMission()
	{
		if(Config.Step == Config.stepLoadingMission )
		{
			// CancelInvoke without a name stops every pending Invoke on this component, the debug
			// win and loss timers included.
			CancelInvoke() ;
			SpawnCar(null , true) ;
			myLoadingMissionGui.showLoadingMission(false,0);
			
		}
		else
		{
			if(Config.MissionStep != Config.mstepNone)
			{
				SpawnCar(currentMissionStart , false );
				ClearMission() ;
			}
			else
			{
				SpawnCar(null , false);
			}
				
		
		}
		
	}
	
	/// <summary>
	/// Ends the chosen mission, if there is one, by respawning at its ReSpawn and clearing it.
	/// </summary>
	public void HomeClickClear()
	{
		if(currentMissionStart != null)
		{
			SpawnCar(currentMissionStart,false);
			ClearMission();
		}
	}
	
	/// <summary>
	/// Undoes onClickLaunchMission's mission setup: it restores the overrides, destroys the mission
	/// prefab instance by name, and re-enables the map and garage button; steps and markers are
	/// left to the caller.
	/// </summary>
	void ClearMission()
	{
		SetupMission(false);
		Destroy(GameObject.Find("M" + currentMissionStart.ID + "-prefab"));
		myMap.isActive = true ;
		garageButton.SetActive(true);
	}
	
	/// <summary>
	/// Places the helicopter at lastPos and lastRot when spawnLastPos is true, at spawn.ReSpawn
	/// when a mission is given, or else at the respawn of the marker nearest the player. Every path
	/// then returns to free flight, shows markers and controls, and zeroes the rigidbody's
	/// velocities so no motion carries over the teleport.
	/// </summary>
	public void SpawnCar(StartMission spawn , bool spawnLastPos )
	{
		if(spawnLastPos)
		{
			myPlayer.rotation = lastRot ;
			myPlayer.position = lastPos;
			Camera.main.GetComponent<CameraMove>().currentHeight = lastPos.y + 30;
		}
		else
		{
			if(spawn)
			{
				myPlayer.rotation = spawn.ReSpawn.rotation;
				myPlayer.position = spawn.ReSpawn.position;
				Camera.main.GetComponent<CameraMove>().currentHeight = spawn.ReSpawn.position.y + 30;
			}
			else
			{
				//NEAR MISSION START POINT
				float distanceMin = 10000 ;
				// Starts from the first marker, so a pose exists even if no distance is under
				// 10000; a later marker replaces it only when strictly closer, so ties keep the
				// earlier one.
				Transform best = allMission[0].ReSpawn ;
				
				foreach(StartMission st in allMission)
				{
					float currentDis = GarnonoUtils.DistanceFast( myPlayer.position , st.ReSpawn.position ) ;
					if(currentDis <  distanceMin)
					{
						distanceMin = currentDis;
						best = st.ReSpawn ;
					}
				}
				
				myPlayer.rotation = best.rotation;
				myPlayer.position = best.position;
                Camera.main.GetComponent<CameraMove>().currentHeight = best.position.y + 30;
			
				playerMove.Repair();
			}
		}
		Config.refreshObjectQualityTime = 999 ;
		
		myWrite.Clear();
		Config.Step = Config.stepInGameButNotReady ;
		Config.MissionStep = Config.mstepNone ;
		
		ActiveAllMissions(true);
		
		playerMove.Reset();
		playerMove.Repair();
		
		allControl.SetActive(true);
		Config.showGUI = true ;
		
        myPlayer.GetComponent<Rigidbody>().velocity = Vector3.zero;
        myPlayer.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}
	
	/// <summary>
	/// Stops play on success: the win box is shown and controls hidden, while the mission stays
	/// loaded until onClickWinEndMission or a retry clears it.
	/// </summary>
	public void WinMission()
	{
		Config.Step = Config.stepWinMission ;
		Config.MissionStep = Config.mstepEnd ;
		myWinGui.showWin(true) ;
		
		playerMove.Reset();
		
		allControl.SetActive(false);
		Config.showGUI = false ;
	}
	
	/// <summary>
	/// Closes the win box and returns to free flight where the helicopter is, without moving it,
	/// unless Config holds a forced pose.
	/// </summary>
	public void onClickWinEndMission()
	{
	    fixico.fix();
	    IAS_Manager.RefreshBanners(0, 1, false, null);
		myWinGui.showWin(false);
		ClearMission();
		myWrite.Clear();
		
		Config.Step = Config.stepInGameButNotReady ;
		Config.MissionStep = Config.mstepNone ;
		
		ActiveAllMissions(true);
		allControl.SetActive(true);
		Config.showGUI = true ;
		
		// The forced position and rotation are one-shot requests: a zero vector or identity means
		// none, and each is reset after being applied.
		if(Config.ForcePositionCopter != Vector3.zero)
		{
			myPlayer.position = Config.ForcePositionCopter ;
			Config.ForcePositionCopter = Vector3.zero ;
		}
		
		
		if(Config.ForceRotationCopter != Quaternion.identity)
		{
			myPlayer.rotation = Config.ForceRotationCopter ;
			Config.ForceRotationCopter = Quaternion.identity ;
		}
		
		
		Config.refreshObjectQualityTime = 999 ;
	}
	
	/// <summary>
	/// Config.MissionStep is left unchanged, so onClickLostEndRetry can still tell whether a
	/// mission was running.
	/// </summary>
	public void LostMission()
	{
	   Config.Step = Config.stepFinFailed ;
	   allControl.SetActive(false);
	   Config.showGUI = false ;
	   playerMove.Reset();
	   myLostGui.showLost(true) ;
	}
	
	
	public void onClickLostEndRetry()
	{
	    fixico.fix();
	    GameObject.Find("Player").GetComponent<HelicopterController>().setCan();
		myLostGui.showLost(false) ;
		
		// A loss during a mission retries it; otherwise the helicopter respawns at the nearest
		// marker.
		if(Config.MissionStep != Config.mstepNone)
		{
			RetryMission(false);
		}
		else
		{
			SpawnCar(null , false);
		}
	}
	
	
	public void onClickLostEndAbort()
	{
	    fixico.fix();
	    GameObject.Find("Player").GetComponent<HelicopterController>().setCan();
		myLostGui.showLost(false);
		onClickAbortMission();
	}
	
	public void onClickRetryMission()
	{
	    fixico.fix();
	    GameObject.Find("Player").GetComponent<HelicopterController>().setCan();
		myWinGui.showWin(false);
		RetryMission(true);
	}
	
	public void onClickRetryMissionDuringMission()
	{
	    fixico.fix();
	    GameObject.Find("Player").GetComponent<HelicopterController>().setCan();
		playerMove.Reset();
		
		RetryMission(false);
	}
	
	/// <summary>
	/// Clears the mission and reopens the loading screen in the loading steps, ready for a new
	/// launch of the same currentMissionStart. lastPos and lastRot become the abort return point:
	/// the mission's ReSpawn when setLastPos is false and a mission is set, otherwise the player's
	/// current pose. The win screen retry passes true, so an abort from there returns to where the
	/// player ended.
	/// </summary>
	void RetryMission(bool setLastPos)
	{
		ClearMission();
		
		Config.MissionStep = Config.mstepLoading ;
		Config.Step = Config.stepLoadingMission ;
		
		
		if(currentMissionStart && !setLastPos)
		{
			lastRot = currentMissionStart.ReSpawn.rotation ;
			lastPos = currentMissionStart.ReSpawn.position ;
		}
		else
		{
			lastRot = myPlayer.rotation ;
			lastPos = myPlayer.position ;
		}

		myCarControl.StopSounds();
		myLoadingMissionGui.showLoadingMission(true, 0 );
		myWrite.Clear();
		allControl.SetActive(false);
		Config.showGUI = false ;
		
		Config.refreshObjectQualityTime = 999 ;
	}
	
	/// <summary>
	/// Freezes controls and shows the localized "need_gas" text; 1.8 seconds later LoadingFuelStart
	/// swaps it for loading screen mode 1, which onClickLoadingRefuelEnd closes.
	/// </summary>
	public void LoadingRefuel()
	{
	    allControl.SetActive(false);
	    Config.showGUI = false ;
		Config.Step = Config.stepRefuel ;
		
		playerMove.Reset();
		
		myWrite.ecrireLimit(true,FPLocalization.Instance.GetTS("need_gas")) ;
		Invoke("LoadingFuelStart" , 1.8f);
	}
	
	void LoadingFuelStart()
	{
		myWrite.ecrireLimit(false,string.Empty) ;
		myLoadingMissionGui.showLoadingMission(true,1);
	}
	
	/// <summary>
	/// Returns to free flight, setting MissionStep to none whatever it was before the refuel.
	/// </summary>
	public void onClickLoadingRefuelEnd()
	{
		myLoadingMissionGui.showLoadingMission(false,1);
		Config.Step = Config.stepInGameButNotReady ;
		Config.MissionStep = Config.mstepNone ;
		allControl.SetActive(true);
		Config.showGUI = true ;
	}
	
	
	
	/// <summary>
	/// Shows or hides every marker along with its stars; star counts are reloaded from PlayerPrefs
	/// before showing.
	/// </summary>
	void ActiveAllMissions( bool active )
	{
		if(active)
		{
			SetStarTab() ;
			
			foreach(StartMission mi in allMission)
			{
				mi.gameObject.SetActive(true) ;
			}
		}
		else
		{
			foreach(StartMission mi in allMission)
			{
				mi.gameObject.SetActive(false) ;
			}
		}
		starsMain.ActiveAllStars(active);
	}
	
	/// <summary>
	/// Written only by SetupMission(true), so a clear restores whatever the most recent launch
	/// saved.
	/// </summary>
	float old_speed ;
	float old_CamAngleY ;
	float old_CamUpY ;
	
	void SetupMission(bool setup)
	{
		if(setup)
		{
			
			
			
			old_speed = myCarControl.FORWARD_MAXSPEED ;
			old_CamAngleY = myCam.AngleDefault ;
			old_CamUpY = myCam.UpDefault ;
			
			#region HIDE_OBJECT
			
			if(currentMissionStart.HideObject_M != null )
			{
				foreach(GameObject hideObject in currentMissionStart.HideObject_M)
				{
					hideObject.SetActive(false);
				}
			}
			
			#endregion
			
			// A zero Speed_M, CamUpY or CamRight keeps the current value, and CamAngleY is applied
			// only when positive.
			if(currentMissionStart.Speed_M != 0)
			{
				myCarControl.FORWARD_MAXSPEED = currentMissionStart.Speed_M ;
				myCarControl.ChangeAllMaxspeed () ;
			}

			if(currentMissionStart.CamAngleY > 0)
			{
				myCam.SetAngle( currentMissionStart.CamAngleY ) ;
			}
			
			
			if(currentMissionStart.CamUpY != 0)
			{
				myCam.UpDefault =  currentMissionStart.CamUpY ;
			}
			
			if(currentMissionStart.CamRight != 0)
			{
				myCam.RightDefault =  currentMissionStart.CamRight ;
			}
			
			secondButton.SetActive(Config.currentMISSION.HasSB);
            
            myCarControl.CanCrash = currentMissionStart.CanCrash;
            
            
            if(currentMissionStart.StartAir == true)
            {
                myCarControl.StartAir() ;
            }
		}
		else
		{
			#region HIDE_OBJECT
			
			if(currentMissionStart.HideObject_M != null )
			{
				foreach(GameObject hideObject in currentMissionStart.HideObject_M)
				{
					hideObject.SetActive(true);
				}
			}
			
			#endregion
			
			// Speed is restored only when the mission changed it. The camera angle and up value
			// are always restored, the right offset is reset to 0, and crashing is re-enabled
			// whatever the mission set.
			if(currentMissionStart.Speed_M != 0)
			{
				myCarControl.FORWARD_MAXSPEED = old_speed ;
				myCarControl.ChangeAllMaxspeed () ;
			}

			myCarControl.CanCrash = true ;
			myCam.StopDecroche(false) ;
			
			myCam.SetAngle( old_CamAngleY ) ;
			myCam.UpDefault = old_CamUpY ;
			myCam.RightDefault = 0 ;
			
			secondButton.SetActive(false);
			allControl.SetActive(true);

			
			
			// PadMode 2 keeps the right pad hidden and every other mode shows it; the left and
			// center pads are always shown.
			if(Config.PadMode == 2)
			{
				myGui.guiRightPad.gameObject.SetActive(false);
			}
			else
			{
				myGui.guiRightPad.gameObject.SetActive(true);
			}
			
			myGui.guiLeftPad.gameObject.SetActive(true);
			myGui.guiCenterPad.gameObject.SetActive(true);
		}
	}
}
