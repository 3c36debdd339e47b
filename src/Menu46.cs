/*
 * Runs the main menu scene. SelectUi hides every panel, shows the one named by its string
 * argument, records the name in StepDraw, and sets the background and banners to match. Buttons
 * and Escape move between the Menu, Option, About, Select, Quit and Loading panels. Picking a map
 * starts an asynchronous load of that map's scene with activation held back, and Update animates
 * the loading label until the Go button may appear. The Go click releases the scene. Option
 * toggles write into Config and PlayerPrefs, and a stats request sent once can update the ad
 * provider and frequency.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

/// <summary>
/// Holds a text and a tag string, both empty by default.
/// </summary>
public class OneLabel{
	public string Text=string.Empty;
	public string Tag=string.Empty;
}



public class Menu46 : MonoBehaviour {

	public bool testMove=false;


	public GameObject uiMenu;
    public GameObject uiOption;
    public GameObject uiAbout;
	public GameObject uiPub;
    public GameObject uiPubIas;
    public GameObject uiPubQuit;
    public GameObject uiPubQuitYN;
    public GameObject uiPubQuitYNR;
	public GameObject uiLoading;
	public GameObject uiAds;
	
	public Image background;
	public Sprite background1;
	public Sprite background2;
    public Sprite background3;
    public Sprite background4;
    
    public Toggle optSound;
    public Toggle optLefthand;

	public Text Loading;
	
	
	public Text KMtext;
	public Text Speedtext;
	public Text Startext;
	public Text StarNbLabel;
	
	public GameObject BtGo;
	public GameObject BtLoading;
	
	private float AdSizeI6=175f;

    public GameObject IASi6; 

    private AudioSource audioClic;
	/// <summary>
	/// Name of the panel last passed to SelectUi; Update's Escape handling and OnApplicationFocus
	/// branch on it.
	/// </summary>
	private string StepDraw="";

    /// <summary>
    /// Static, so the pending load can still be reached after the scene changes; it is null when no
    /// held load is waiting.
    /// </summary>
    public static AsyncOperation loadingLevel;
	/// <summary>
	/// 0 means idle, 1 means loading with the animated label, and 2 means the Go button is shown.
	/// </summary>
	private int StepLoading=0;
	private float countWait2Sec=0;
	private int StepLoadingLabel=0;
	private float countLoadingLabel=0;

	
	private GameObject myCar;
    
  	private bool showAdmobNow=false;
    /// <summary>
    /// True once the player has more than 6 mission stars and has never rated; it picks which Quit
    /// button row to show.
    /// </summary>
    private bool showRate=false;
    public GameObject chooseUI;
    private GameObject ADS;

    private void Awake() {

        showAdmobNow=false;
        StepLoading=0;
        optLefthand.isOn = Config.leftHand;
        // The sound toggle mirrors muteAll, so "on" means muted; onClickOptionSound reads it the
        // same way.
        optSound.isOn = Config.muteAll;
        try {
            // Passing true includes inactive children. If no object named Canvas exists, the
            // resulting exception lands in the catch and is only logged.
            Transform[] canvasTransforms=GameObject.Find("Canvas").GetComponentsInChildren<Transform>(true);
            foreach (Transform item in canvasTransforms) {
                if (item.name == ("btFB")) {
                    item.gameObject.SetActive(false);
                    continue;
                }
                if (item.name == ("btABOUT")) {
                    item.gameObject.SetActive(false);
                    continue;
                }
                if (item.name == ("btPUB")) {
                    item.gameObject.SetActive(false);
                }
            }
            Debug.Log("ugui_Leve0_Menu46_处理成功");
            bradaTia.gm__2.lz_gmst_SendMessageToJava("999", base.gameObject.name, "null");
        }catch {
            Debug.Log("ugui_Leve0_Menu46_处理失败");
        }
    }

    void Start () {

		// F1 keeps one decimal, so 12.34 km reads as "12.3"; the speed below is scaled by
		// SpeedAdjust and rounded to a whole number.
		KMtext.text=FPLocalization.Instance.GetTS("total_dist")+" "+FPLocalization.Instance.NumberToLocalizedString(Config.DistanceKM.ToString("F1"))+" "+FPLocalization.Instance.GetTS("km");
        Speedtext.text=FPLocalization.Instance.GetTS("max_speed_tips")+" "+FPLocalization.Instance.NumberToLocalizedString((Config.MaxSpeed*Config.SpeedAdjust).ToString("F0"))+" "+FPLocalization.Instance.GetTS("km/h");

		StarNbLabel.text=": "+FPLocalization.Instance.NumberToLocalizedString(Config.STARS.ToString());

        // Found before SelectUi("Menu") runs, because SelectUi toggles myCar, and GameObject.Find
        // cannot find an object once it is hidden.
        myCar = GameObject.Find("Player");

        GUITexture tex=(GUITexture)IASi6.GetComponent(typeof(GUITexture));
        // The panel is sized as a 1:1.6 rectangle scaled by WidthRatio; at ratio 1 that is 175 by
        // 280 pixels.
        AdSizeI6 =175f*Config.WidthRatio;
        float AdSizeW=AdSizeI6*1.0f;
       
        float AdSizeH=AdSizeI6*1.6f;

        tex.pixelInset = new Rect(0, 0, AdSizeW, AdSizeH);

        // Audio is unpaused only when not muted; muting pauses the whole AudioListener.
        if (!Config.muteAll)
        {
            AudioListener.pause = false;
        }
        audioClic = GameObject.Find("ClicButton").GetComponent<AudioSource>();
        // The static flag sends stats only once per run, even if the menu scene loads again.
        if (Config.StatOnce == false) {
            Config.StatOnce=true;
            SendStat();
        }
        
        SelectUi("Menu");

		if(!Config.NOADS)
        {
            float pixelScale = (float)Screen.dpi / 160f;
            Mathf.RoundToInt((Mathf.RoundToInt((float)Screen.width * 0.6f) / 2f - 150f * pixelScale) / pixelScale);
            Mathf.RoundToInt(((float)Screen.height / 2f - 125f * pixelScale) / pixelScale);
        }
        setRateAndTabStar();
        // Sets the static flag that the next Update picks up, opening the garage with heliName 5.
        if (testMove)
        {
            GarageAnalytics.heliName = 5;
            GoGarage = true;
        }

    }
	
	private void OnApplicationFocus(){
		
		// Leaving the Ads state cancels pending Invokes and returns to the menu, unless the map
		// chooser is open.
		if(StepDraw=="Ads") {
            CancelInvoke();
            SelectUiMenu();
		}
	}
	
	private void OnEnable() {
		
		// Resumes the music from the position that onClickLoading or onClickGarage saved before
		// stopping it.
		GetComponent<AudioSource>().time=Config.AudioTime;
        if(!GetComponent<AudioSource>().isPlaying && !Config.muteMusic){
            GetComponent<AudioSource>().Play();
        }

	}

    private void OnApplicationPause(bool isPause)
    {
        // When the app resumes while muted, the listener is paused again.
        if (!isPause)
        {

            if (Config.muteAll)
            {
                AudioListener.pause = true;
            }
        }
    }

	public void moreGames(){

	
    }
	
	
	private void SelectUiMenu(){

        if (!chooseUI.activeSelf)
        {
            SelectUi("Menu");
        }
    }

    private bool HaveToRefreshAdsBackscreen;

	/// <summary>
	/// Unknown names and "Ads" leave every panel hidden but are still stored in StepDraw. chooseUI
	/// is not reset here: only Menu hides it and Select shows it. IASi6 and myCar come back only
	/// with Menu.
	/// </summary>
	private void SelectUi(string ui){
		uiMenu.SetActive(false);
        uiOption.SetActive(false);
        uiAbout.SetActive(false);
		uiPub.SetActive(false);
		uiLoading.SetActive(false);
		uiAds.SetActive(false);

        IASi6.SetActive(false);
        myCar.SetActive(false);

        if(ui=="Menu"){
            // Every second return with toMenu set (see LoadAndDisplayInt), showAdmob runs before
            // the menu shows.
            if (Config.toMenu && !Config.NOADS && LoadAndDisplayInt(false))
            {
                showAdmob();
            }
            IAS_Manager.RefreshBanners(0, 1, false, null);
            chooseUI.SetActive(false);
            uiMenu.SetActive(true);
			
			IASi6.SetActive(true);
			myCar.SetActive(true);


			
			background.sprite = background1;
            HaveToRefreshAdsBackscreen = false;
		}
        else if (ui == "About")
        {
            IAS_Manager.RefreshBanners(0, 2, false, null);
            uiAbout.SetActive(true);		
			background.sprite = background2;
		}
        else if (ui == "Select")
        {
            IAS_Manager.RefreshBanners(0, 2, false, null);
            chooseUI.SetActive(true);
            background.sprite = background4;
        }
        else if (ui == "Option"){
            IAS_Manager.RefreshBanners(0, 2, false, null);
            uiOption.SetActive(true);		
			background.sprite = background2;
		}
		else if(ui=="Ads"){
		}
		else if(ui=="Pub"){
            IAS_Manager.RefreshBanners(0, 2, false, null);			
		}
		else if(ui=="Quit"){
            IAS_Manager.RefreshBanners(0, 2, false, null);
            HaveToRefreshAdsBackscreen = true;

			uiPub.SetActive(true);
			uiPubIas.SetActive(false);
			uiPubQuit.SetActive(true);
            if (showRate)
            {
				uiPubQuitYN.SetActive(false);
				uiPubQuitYNR.SetActive(true);
			}
			else
			{
				uiPubQuitYN.SetActive(true);
				uiPubQuitYNR.SetActive(false);
			}							
			background.sprite = background2;
		}
		else if(ui=="Loading"){

            IAS_Manager.RefreshBanners(0, 2, false, null);
            uiLoading.SetActive(true);			
			background.sprite = background3;
		}
		else if(ui=="None"){
		
			background.sprite = background1;
		}		
		
		// Recorded last, so the new state is in place for the next Escape press.
		StepDraw=ui;
	}
	
	
	private void setRateAndTabStar(){
		int TotalStar=0;
		// Sums stars saved under "mission_<Id>". For example, missions holding 3, 2 and 2 stars
		// give 7, which is above 6, so the rate option shows if already_rate is still 0.
		for(int i=0;i<Config.AllMissions.Count;i++){
		
			int missionStars=PlayerPrefs.GetInt("mission_"+Config.AllMissions[i].Id.ToString(),0);
			TotalStar+=missionStars;
		}
		

		showRate=false;
		if(PlayerPrefs.GetInt("already_rate",0)==0 && TotalStar>6){
			showRate=true;
		}
	
	}

	//SEND STATS
	private void SendStat(){
		
		// The firstlaunch flag picks the new-install or revisit request; type 0 or 1 only selects
		// the debug message.
		if(PlayerPrefs.GetInt("firstlaunch", 0)==0){
			//FirstLaunch
			WWW www = new WWW("https://stats.example/heli/version.php?do=new&type=copteroffroadi6");
            StartCoroutine(WaitForGetRequest(www, 0));
		}
		else{
			//ReLaunch
			WWW www = new WWW("https://stats.example/heli/version.php?do=visit&type=copteroffroadi6");
            StartCoroutine(WaitForGetRequest(www, 1));
		}	
	}
	
	void OnDisable() {
        // Also stops a stats request still waiting in WaitForGetRequest.
        StopAllCoroutines();
    }
	
	/// <summary>
	/// The response is split on newlines. Line one is the ad provider id, saved to PlayerPrefs only
	/// when it differs. An optional line two sets PubHz only for values 1 to 4, so "2\n3" stores
	/// provider 2 and frequency 3, while "2\n7" leaves PubHz unchanged.
	/// </summary>
	IEnumerator WaitForGetRequest(WWW www, int type) {
        yield return www;
 
        // check for errors
        if (www.error == null) {
			if(Config.DEBUG==true){
				if(type==0)Debug.Log("Stat Ok : FirstLaunch");
				if(type==1)Debug.Log("Stat Ok : ReLaunch");
			}
			if(www.text.Length>0){
				string[] items=www.text.Split('\n');
				int pubProvider= int.Parse(items[0]);
				if(pubProvider!=Config.PubProvider){
					Config.PubProvider=pubProvider;
					PlayerPrefs.SetInt("pubprovider",pubProvider); 
					PlayerPrefs.Save();
				}
				if(items.Length>=2){
					int pubHz= int.Parse(items[1]);
					if(pubHz>0 && pubHz<5){ 
						Config.PubHz=pubHz; 
					}
				}
			}
        } else {
			if(Config.DEBUG==true){
				Debug.Log("Stat Error : "+www.error);
			}
        }   
    }
	
	public void onClickFB(){
	}

    public void onClickOption() {
        audioClic.Play();
        SelectUi("Option");
    }
	public void onClickAbout(){
		audioClic.Play();
		SelectUi("About");
	}
	
	public void onClickPub(){
		audioClic.Play();
		SelectUi("Pub");
	}
    public void clickMap1() {
        // Hides the chooser first, because SelectUi("Loading") does not reset it.
        chooseUI.SetActive(false);
        onClickLoading(1);
        audioClic.Play();
    }
    public void clickMap2() {
        chooseUI.SetActive(false);
        onClickLoading(2);
        audioClic.Play();
    }
    public void openChoose() {
        SelectUi("Select");
     
    }
    public void backChoose() {
        chooseUI.SetActive(false);
        SelectUi("Menu");
    }
    /// <summary>
    /// Static, so the chosen map number outlives this menu object when the scene changes.
    /// </summary>
    public static int mapNumber;
    public void onClickLoading(int mapN){
        // Shows the bonus stars already found on this map, read from "findstars<map>", out of 10.
        Startext.text = FPLocalization.Instance.GetTS("bonus_stars_tips") + " " + FPLocalization.Instance.NumberToLocalizedString(PlayerPrefs.GetInt("findstars" + mapN, 0).ToString()) + FPLocalization.Instance.NumberToLocalizedString(" / 10");

        mapNumber = mapN;
		audioClic.Play();
        SelectUi("Loading");
		showAdmobNow=true;
		// Resets the counters so Update's label animation and minimum wait start from zero.
		StepLoading=1;
		StepLoadingLabel=0;
		countWait2Sec=0;
		countLoadingLabel=0;
        // Saves the music position so OnEnable can resume it later.
        if (GetComponent<AudioSource>().isPlaying)
        {
            Config.AudioTime = GetComponent<AudioSource>().time;
        }
        GetComponent<AudioSource>().Stop();
        BtGo.SetActive(false);
		BtLoading.SetActive(true);

        // With allowSceneActivation false, Unity loads "FreeFlight1" or "FreeFlight2" up to
        // progress 0.9 and waits; the scene only appears after onClickPlay or onClickPlayAbort
        // allows activation.
        loadingLevel = Application.LoadLevelAsync("FreeFlight" + mapN);
        loadingLevel.allowSceneActivation = false;
        Invoke("showMap",0.25f);
	}
	
	public void showMap(){

	}
	
	/// <summary>
	/// Range(1,3) returns 1 or 2, so the message is sent on about half of the plays. A second tap
	/// before the map shows finds loadingLevel cleared and only sends the message.
	/// </summary>
	public void onClickPlay(){
        if (UnityEngine.Random.Range(1,3)==1) {
            bradaTia.gm__2.lz_gmst_SendMessageToJava("100", base.gameObject.name, "null");
        }
        // Releases the held scene, then clears the static so a later call cannot touch the
        // finished operation.
        if (loadingLevel != null) loadingLevel.allowSceneActivation = true;
        loadingLevel = null;
        hideAdmob();
	}
	
	public void onClickPlayAbort(){

		// Sets toMenu so the next Menu selection counts in LoadAndDisplayInt's every-second-return
		// check.
		Config.toMenu=true;
        if (loadingLevel != null) loadingLevel.allowSceneActivation = true;
        loadingLevel = null;

        hideAdmob();
		
		
		Application.LoadLevel("Menu");
	}

    /// <summary>
    /// Static request flag polled by Update, which opens the garage and clears the flag.
    /// </summary>
    public static bool GoGarage;
    public void onClickGarage(){
		
		// Saves the music position before stopping, as onClickLoading does, so OnEnable can resume
		// it.
		if(GetComponent<AudioSource>().isPlaying){
			Config.AudioTime=GetComponent<AudioSource>().time;
		}
		GetComponent<AudioSource>().Stop();
		
		SelectUi("None");

		IAS_Manager.RefreshBanners(0, 2, false, null);
        Debug.Log("HMY-=========");


		Application.LoadLevel("Garage");		
        bradaTia.gm__2.lz_gmst_SendMessageToJava("666", null, string.Empty);
	}
	

    public void onClickBack()
    {
		audioClic.Play();
        SelectUi("Menu");
	}
    public void onClickQuitYes()
    {
		Application.Quit();
	}
    public void onClickQuitNo()
    {
		audioClic.Play();
        SelectUi("Menu");
	}
    public void onClickQuitRate()
    {
		audioClic.Play();
		
		// Marks the game as rated so setRateAndTabStar stops offering the rate button on later
		// visits.
		PlayerPrefs.SetInt("already_rate",1);
		Application.OpenURL("market://details?id="+Config.BundleID);
	}
    
    
	public void onClickOptionSound(){

		// Stores the choice as muteall 1 or 0 and pauses or resumes all audio at once through
		// AudioListener.
		Config.muteAll=optSound.isOn;
		if(audioClic!=null){
			audioClic.Play();
		}
        if (Config.muteAll)
        {
            PlayerPrefs.SetInt("muteall", 1); 
            AudioListener.pause = true;
          
        }
        else{
            PlayerPrefs.SetInt("muteall", 0);
            AudioListener.pause = false;
        }
    }
	public void onClickOptionLefthand(){
			
		// Stores the choice under "lefthand" as 1 or 0.
		Config.leftHand=optLefthand.isOn;
		if(audioClic!=null){
			audioClic.Play();
		}
		if(Config.leftHand){
			PlayerPrefs.SetInt("lefthand",1);
		}
		else{
			PlayerPrefs.SetInt("lefthand",0);
		}		
	}
	
	// Update is called once per frame
	void Update () {

		// The flag is cleared after onClickGarage has run.
		if(GoGarage){
			onClickGarage();
			GoGarage=false;
		}
		// From Menu or Ads, Escape opens Quit. While StepLoading is non-zero it aborts back to the
		// Menu scene. From any other panel it returns to the menu.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			//Exit
			
			if(StepDraw=="Menu" || StepDraw=="Ads"){
				audioClic.Play();
                SelectUi("Quit");
			}
			else if(StepLoading!=0){
				hideAdmob();
				onClickPlayAbort();
			}
			else{
				audioClic.Play();
                SelectUi("Menu");
			}
		}

		// The dots grow from none to three and shrink again, changing every 0.2 seconds over a
		// six-step cycle.
		if(StepLoading==1){
			// Despite its name, countWait2Sec counts toward the 3.8 second minimum below.
			countWait2Sec+=Time.deltaTime;
			countLoadingLabel+=Time.deltaTime;
			if(countLoadingLabel>0.2f){
				countLoadingLabel=0;
				if(StepLoadingLabel==0){
					 Loading.text = FPLocalization.Instance.GetTS("loading"); 
				}
				else{
					if(StepLoadingLabel==1){
						 Loading.text = FPLocalization.Instance.GetTS("loading")+"."; 
					}
					else if(StepLoadingLabel==2){
						 Loading.text = FPLocalization.Instance.GetTS("loading")+".."; 
					}
					else if(StepLoadingLabel==3){
						 Loading.text = FPLocalization.Instance.GetTS("loading")+"..."; 
					}
					else if(StepLoadingLabel==4){
						 Loading.text = FPLocalization.Instance.GetTS("loading")+".."; 
					}
					else if(StepLoadingLabel==5){
						 Loading.text = FPLocalization.Instance.GetTS("loading")+"."; 
					}			
				}
				StepLoadingLabel++;
				if(StepLoadingLabel>5){
					StepLoadingLabel=0;
				}
			}
			// Go appears after at least 3.8 s, or at once with NOADS, and only when the load has
			// passed 0.8 (Unity holds a non-activating load at 0.9). Setting StepLoading to 2 ends
			// this block.
			if(countWait2Sec>3.8f || Config.NOADS){
				if(loadingLevel!=null && loadingLevel.progress>0.8f){
					StepLoading=2;
					BtGo.SetActive(true);
					BtLoading.SetActive(false);
                    countWait2Sec=0;
				}
			}
		}
	}

	private void hideAdmob(){

	}
	
	private void showAdmob(){

	}

    private bool LoadAndDisplayInt(bool force)
    {
        bool show;
        // Alternates on Config.menHangar: 0 becomes 1 and returns false, and 1 resets to 0 and
        // returns true. Any value below 1, negatives included, takes the first branch.
        if (Config.menHangar < 1)
        {
            Config.menHangar++;
            show = false;
        }
        else
        {
            Config.menHangar = 0;
            show = true;
        }
        // Clearing toMenu in both branches means each return to the menu is counted only once.
        Config.toMenu = false;
        return show;
    }
}
