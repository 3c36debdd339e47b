/*
 * Lays out the on-screen touch controls and runs a few overlay widgets. Awake scales base sizes by
 * the screen ratios, caps or overrides them per device class, then finds the pad, button and map
 * objects by name, positions them and calls their StartMe. OnGUI draws the pause button in certain
 * game steps, and RefreshSecondBTTexture swaps the second button's icon by mission type. Two
 * seconds after Start a pulsing button is built under GarageButton; its click goes to an external
 * call, and AddStarts credits five stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManageGUI : MonoBehaviour
{
	#region Variables

	public GUITexture guiLeftPad;
	public GuiPadXY padLeftPad;
	public GUITexture guiRightPad;
	public GuiPadXY padRightPad;
	public GUITexture guiCenterPad;
	public GuiPad padCenterPad;

	public Rect rectPause;
	public Rect rectCam;

	public GuiButton buttonBreak;
	public GUITexture guiBreak;
	public GuiButtonRect buttonMap;
	public MapGui myMap;

	public GameObject AllControls;

	private Texture2D LadderOn;
	private Texture2D LadderOff;
	private Texture2D BucketOn;
	private Texture2D BucketOff;
	private Texture2D DockerOn;
	private Texture2D DockerOff;
	private Texture2D RocketOff;
	private Texture2D RocketOn;

	/// <summary>
	/// Awake overwrites these three, so the initial values last only until then.
	/// </summary>
	private float size_Pad = 208;
	private float size_AccX = 160;
	private float size_AccY = 260;
	public float size_OneBTX = 80;
	public float size_CameraX = 48;
	public float size_FireX = 150;
	public float size_FireY = 70;
	
	public float pad_8 = 8;
	public float padY_8 = 8;
	public float pad_16 = 16;
	public float pad_20 = 20;
	public float pad_32 = 32;
	public float pad_40 = 40;
	
	public float posXTool = 0;
	public float posYTool = 0;
	public float size_ToolX = 0;
	public float size_GearY = 92;
	
	private PauseGui pauseMenu;

	private bool initGui = false;

	#endregion
	#region Functions

	void Awake()
	{
		float paddingTop = 0;

		LadderOff = (Texture2D)Resources.Load("img/ladder0");
		LadderOn = (Texture2D)Resources.Load("img/ladder1");
		BucketOff = (Texture2D)Resources.Load("img/bucket0");
		BucketOn = (Texture2D)Resources.Load("img/bucket1");
		DockerOff = (Texture2D)Resources.Load("img/docker0");
		DockerOn = (Texture2D)Resources.Load("img/docker1");
		RocketOff = (Texture2D)Resources.Load("img/rocket0");
		RocketOn = (Texture2D)Resources.Load("img/rocket1");

		// Starts from the general screen ratios; the device blocks below may replace them.
		float ratioW = Config.WidthRatio;
		float ratioH = Config.HeightRatio;

		size_Pad = 203 * ratioW;
		size_OneBTX *= ratioW;
		size_CameraX = 60 * ratioW;
		size_FireX *= ratioW;
		size_FireY *= ratioH;

		pad_8 *= ratioW;
		padY_8 *= ratioH;
		pad_16 *= ratioH;
		pad_20 *= ratioH;
		pad_32 *= ratioW;
		pad_40 *= ratioW;

		// Tablet caps use a DPI-based ratio, and Mathf.Min can only shrink sizes, e.g. at 164 dpi
		// the ratio is 1.6 and the pad is capped at 224.
		if(Config.Tablette)
		{
			ratioW = 1.6f * Config.screenDPI / 164f;
			ratioH = 1.6f * Config.screenDPI / 164f;

			size_Pad = Mathf.Min(size_Pad, 140 * ratioW);
			size_OneBTX = Mathf.Min(size_OneBTX, 71 * ratioW);
			size_CameraX = Mathf.Min(size_CameraX, 50 * ratioW);
			size_FireX = Mathf.Min(size_FireX, 130 * ratioW);
			size_FireY = Mathf.Min(size_FireY, 61 * ratioH);

			pad_8 = Mathf.Min(pad_8, 8 * ratioW);
			pad_16 = Mathf.Min(pad_16, 16 * ratioH);
			pad_20 = Mathf.Min(pad_20, 20 * ratioH);
			pad_32 = Mathf.Min(pad_32, 32 * ratioW);
			pad_40 = Mathf.Min(pad_40, 40 * ratioW);
		}

		// Same approach with a 306 divisor, so at equal DPI the caps are smaller; e.g. at 306 dpi
		// the ratio is 1.6 and the pad cap is 304.
		if(Config.MiniTablette)
		{
			ratioW = 1.6f * Config.screenDPI / 306f;
			ratioH = 1.6f * Config.screenDPI / 306f;

			size_Pad = Mathf.Min(size_Pad, 190 * ratioW);
			size_OneBTX = Mathf.Min(size_OneBTX, 80 * ratioW);
			size_CameraX = Mathf.Min(size_CameraX, 60 * ratioW);
			size_FireX = Mathf.Min(size_FireX, 150 * ratioW);
			size_FireY = Mathf.Min(size_FireY, 70 * ratioH);

			pad_8 = Mathf.Min(pad_8, 8 * ratioW);
			padY_8 = Mathf.Min(padY_8, 8 * ratioH);

			pad_16 = Mathf.Min(pad_16, 16 * ratioH);
			pad_20 = Mathf.Min(pad_20, 20 * ratioH);
			pad_32 = Mathf.Min(pad_32, 32 * ratioW);
			pad_40 = Mathf.Min(pad_40, 40 * ratioW);
		}

		// Runs last and assigns rather than caps, so it overrides both blocks above; ratioW is
		// whichever ratio was set last.
		if(Config.Mini)
		{
			ratioW *= 1f;
			ratioH *= 1f;

			size_Pad = 210 * ratioW;
			size_OneBTX = 80 * ratioW;
			size_CameraX = 60 * ratioW;
			size_FireX = 165 * ratioW;
			size_FireY = 77 * ratioH;

			pad_8 = 8 * ratioW;
			pad_16 = 15 * ratioH;
			pad_20 = 18 * ratioH;
			pad_32 = 20 * ratioW;
			pad_40 = 38 * ratioW;
		}


		// These objects are looked up by name, and every size must be final before the StartMe
		// calls below.
		AllControls = GameObject.Find("AllControls");
		guiLeftPad = (GUITexture)GameObject.Find("LeftPad").GetComponent(typeof(GUITexture));
		padLeftPad = (GuiPadXY)GameObject.Find("LeftPad").GetComponent(typeof(GuiPadXY));
		guiRightPad = (GUITexture)GameObject.Find("RightPad").GetComponent(typeof(GUITexture));
		padRightPad = (GuiPadXY)GameObject.Find("RightPad").GetComponent(typeof(GuiPadXY));
				
		buttonBreak =  (GuiButton)GameObject.Find("SecondButton").GetComponent(typeof(GuiButton));
		guiBreak = (GUITexture)GameObject.Find("SecondButton").GetComponent(typeof(GUITexture));
		
		guiCenterPad = (GUITexture)GameObject.Find("CenterPad").GetComponent(typeof(GUITexture));
		padCenterPad = (GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));
		
		buttonMap =  (GuiButtonRect)GameObject.Find("MapButton").GetComponent(typeof(GuiButtonRect));
		myMap = (MapGui)GameObject.Find("MapButton").GetComponent(typeof(MapGui));
		
		pauseMenu =  (PauseGui)GameObject.Find("PauseBox").GetComponent(typeof(PauseGui));
		
		// Gray at about 39 percent opacity, applied to the right pad and the second button.
		Color cAlpha = new Color(0.5f, 0.5f, 0.5f, 100.0f / 255.0f);
		guiRightPad.color = cAlpha;
		guiBreak.color = cAlpha;

		//LEFT
		size_AccY  = size_Pad * 1.27f;
		// The left pad is taller than it is wide, e.g. a 203 pad gives a height of 257.81 and a
		// width of about 159.8.
		size_AccX = size_AccY * 0.62f;
		float posX = pad_32;
		// Left-hand mode mirrors this pad to the right edge; the right pad and second button swap
		// sides the same way.
		if(Config.leftHand)
			posX = Screen.width - pad_32 - size_AccX;
		
		guiLeftPad.pixelInset = new Rect(posX, pad_16 + paddingTop, size_AccX, size_AccY);		
		padLeftPad.StartMe(size_Pad);
	
	    //RIGHT
		posX = Screen.width - size_Pad - pad_32;
		if(Config.leftHand)
			posX = pad_32;

		guiRightPad.pixelInset = new Rect(posX, pad_32 + paddingTop, size_Pad, size_Pad);
		padRightPad.StartMe(size_Pad);
		
		// The second button sits one pad_32 gap to the right of the left pad and is 1.2 button
		// widths square.
		posX = pad_32 + size_AccX + pad_32;
		if(Config.leftHand)
			posX = Screen.width - size_AccX - pad_32 - pad_32 - size_OneBTX * 1.2f;

		guiBreak.pixelInset = new Rect(posX, pad_32 + paddingTop, size_OneBTX * 1.2f, size_OneBTX * 1.2f);
		buttonBreak.StartMe();
				
		float sizeMap = size_Pad * 0.72f;

		// Square 0.72 times the pad size at the top-right, e.g. 146.16 for a 203 pad.
		buttonMap.myRect = new Rect(Screen.width - sizeMap, Screen.height - sizeMap, sizeMap, sizeMap);
		buttonMap.StartMe();
		myMap.StartMe();
		    
		// Leaves a side margin of 1.2 times pad plus gap, e.g. width 1280, pad 203, gap 32 give
		// margin 282 and width 716; starts at 35 percent of height and spans half of it.
		guiCenterPad.pixelInset = new Rect(((size_Pad + pad_32) * 1.2f), Screen.height * 0.35f, (Screen.width - (((size_Pad + pad_32) * 1.2f)*2)), (Screen.height / 2f));
		padCenterPad.StartMe();
		
		// GUI rects count from the top-left: pause sits in the corner, camera one size plus a 20
		// percent gap to its right.
		rectPause = new Rect(0, 0, size_CameraX, size_CameraX);
		rectCam = new Rect(size_CameraX *1.2f, 0, size_CameraX, size_CameraX);
		
		posXTool = Screen.width / 2f;
		size_ToolX = size_OneBTX*1.2f;
		posYTool = 5 * Config.HeightRatio;
	}
	
	/// <summary>
	/// Types 34 use the ladder icon, 35 bucket, 37, 39 and 41 docker, 30 and 40 rocket; any other
	/// type leaves the texture unchanged.
	/// </summary>
	public void RefreshSecondBTTexture(bool onoff)
	{
		if(onoff)
		{
			if(Config.currentMISSION.Type == 34)
			{
				guiBreak.texture = LadderOn;
			}
			else if(Config.currentMISSION.Type == 35)
			{
				guiBreak.texture = BucketOn;
			}
			else if(Config.currentMISSION.Type == 37)
			{
				guiBreak.texture = DockerOn;
			}
			else if(Config.currentMISSION.Type == 39)
			{
				guiBreak.texture = DockerOn;
			}
			else if(Config.currentMISSION.Type == 30)
			{
				guiBreak.texture = RocketOn;
			}
			else if(Config.currentMISSION.Type == 40)
			{
				guiBreak.texture = RocketOn;
			}
			else if(Config.currentMISSION.Type == 41)
			{
				guiBreak.texture = DockerOn;
			}
		}
		else
		{
			if(Config.currentMISSION.Type == 34)
			{
				guiBreak.texture = LadderOff;
			}
			else if(Config.currentMISSION.Type == 35)
			{
				guiBreak.texture = BucketOff;
			}
			else if(Config.currentMISSION.Type == 37)
			{
				guiBreak.texture = DockerOff;
			}
			else if(Config.currentMISSION.Type == 39)
			{
				guiBreak.texture = DockerOff;
			}
			else if(Config.currentMISSION.Type == 30)
			{
				guiBreak.texture = RocketOff;
			}
			else if(Config.currentMISSION.Type == 40)
			{
				guiBreak.texture = RocketOff;
			}
			else if(Config.currentMISSION.Type == 41)
			{
				guiBreak.texture = DockerOff;
			}
		}
	}

	//----------------------------- BreakTexture
	public void RefreshBreakTexture(bool onoff)
	{
	}//_________________________ End RefreshBreakTexture 

	void OnGUI()
	{
		// The skin is set on every call, before the early return.
		GUI.skin = Config.guiskin;

		if(!initGui)
		{
			initGui = true;
		}
			
		// The pause button is drawn only in steps 0, 1, 3 and 5; in other steps nothing is drawn.
		if(Config.Step != 1 && Config.Step != 5 && Config.Step != 0 && Config.Step != 3)
			return;

		if(GUI.Button(rectPause, string.Empty, "PauseBT"))
		{
			pauseMenu.askForPause();
		}
	}

	void Start()
	{
		Invoke("CreateMybtn", 2);
	}
	/// <summary>
	/// Pulse peak; Update scales obj up to this and back to 1.
	/// </summary>
	private Vector3 TargetScale = new Vector3(1.3f, 1.3f, 1.3f);
	public Image img;
	public GameObject obj;
	private bool CreateSuc = false;
	private bool Big = false;
	void Update()
	{
		// Runs only after CreateMybtn succeeded, so obj is set. MoveTowards lands exactly on its
		// target, which lets == flip Big; scale 1 to 1.3 on all axes is a distance of about 0.52,
		// so each half takes about 1.04 s.
		if (CreateSuc)
		{
			if (obj.transform.localScale != TargetScale && !Big)
				obj.transform.localScale = Vector3.MoveTowards(obj.transform.localScale, TargetScale, 0.5f * Time.deltaTime);

			if (obj.transform.localScale == TargetScale)
				Big = true;

			if (obj.transform.localScale != new Vector3(1, 1, 1) && Big)
				obj.transform.localScale = Vector3.MoveTowards(obj.transform.localScale, new Vector3(1, 1, 1), 0.5f * Time.deltaTime);

			if (obj.transform.localScale == new Vector3(1, 1, 1))
				Big = false;
		}
	}

	private void FreeStar()
	{			
		// Passes this object's name and the string "AddStarts", which matches the public method
		// below; no stars are added here.
		bradaTia.gm__2.lz_gmst_SendMessageToJava("151", gameObject.name, "AddStarts");
	}

	private void CreateMybtn()
	{
		int Line = 0;
		try
		{
			// Cleared first so a throw partway through leaves the pulse in Update switched off.
			CreateSuc = false;
			obj = new GameObject("AdsBtn");
			GameObject textObject = new GameObject("AdsBtntext");
			// GameObject.Find returns null if GarageButton is missing, so this throws and the
			// catch below handles it.
			obj.transform.parent = GameObject.Find("GarageButton").transform;
			textObject.transform.parent = obj.transform;

			Text text = textObject.AddComponent<Text>();
			text.text = "免费星星";
			text.font = changeFont.MyFont;
			text.alignment = TextAnchor.MiddleCenter;
			text.resizeTextForBestFit = true;

			// Centred horizontally, 70 pixels below the top edge.
			obj.transform.position = new Vector3(Screen.width/2, Screen.height - 70, 0f);
			obj.AddComponent<CanvasRenderer>();
			textObject.AddComponent<CanvasRenderer>();
			img = obj.gameObject.GetComponent<Image>();
			if (img == null) img = obj.gameObject.AddComponent<Image>();
			img.color = new Color(255f, 255f, 255f, 255f);
			Button btn = img.gameObject.GetComponent<Button>();
			if (btn == null) btn = img.gameObject.AddComponent<Button>();
			btn.colors = new ColorBlock
			{
				normalColor = new Color(0f, 0f, 0f, 0.5f),
				highlightedColor = new Color(0f, 0f, 0f, 0.5f),
				pressedColor = new Color(0f, 0f, 0f, 0.8f),
				disabledColor = new Color(0f, 0f, 0f, 0.5f),
				colorMultiplier = 1.0f
			};
			// The RectTransform exists because adding a UI Graphic brings one; the text gets the
			// same size so best-fit scaling fills the 300x100 button.
			obj.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 100);

			text.gameObject.GetComponent<RectTransform>().sizeDelta = obj.GetComponent<RectTransform>().sizeDelta;
			btn.onClick.AddListener(() => {
				FreeStar();
			});
			CreateSuc = true;
		}
		catch
		{
			Debug.Log("Nut_创建ads失败      ErrowLine:" + Line);
		}
	}

	public void AddStarts()
	{
		// Credits five stars, stores the total under "stars", and Save writes PlayerPrefs at once.
		Config.STARS += 5;
		PlayerPrefs.SetInt("stars", Config.STARS);
		PlayerPrefs.Save();
	}
	#endregion
}
