/*
 * Draws the in-game HUD with immediate-mode GUI: a pause banner, a timed intro message, a mission
 * message, a right-aligned status label with an arrow that turns toward a beacon, a centred
 * warning line and a per-mission stats box, and types instruction text onto a separate Canvas.
 * Other scripts set messages and flags through the public ecrire and Instruction methods, Update
 * advances the timers, arrow angle and typewriter, and OnGUI reads that state each frame. OnGUI
 * gives priority to the pause banner, then the intro while its timer runs, then the mission
 * message, and only otherwise draws the warning line, status label and stats. Several labels share
 * the "GameLabelTopLeft" style, so each one sets its font and colour on that style again and
 * measures its rect whenever its init flag is false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Write : MonoBehaviour
{
	private int sizeTitre;

	private string msgTopLeft;

	private string msgIntro;

	private string msgMission;

	private Color colorTopLeft;

	private bool isPause;

	private Rect labelRectTopLeft;

	private Rect labelRectIntro;

	private Rect labelRectMission;

	private Rect labelRectPause;

	/// <summary>
	/// Recomputed every OnGUI frame that draws the stats box, then shifted down for the second
	/// line, so it ends up holding the rect of the last line drawn.
	/// </summary>
	public Rect labelRectLeft;

	private Rect radarRectTopLeft;

	/// <summary>
	/// When true, ecrireMission adds failedExplication on a new line under the mission message;
	/// Clear empties the text but leaves this flag unchanged.
	/// </summary>
	public bool hasFailedExplication;

	public string failedExplication = string.Empty;

	private bool labelTopLeft;

	/// <summary>
	/// False means the status label's rect and style must be measured again on the next OnGUI; the
	/// ecrire methods and clearPause set it false after the shared style may have changed.
	/// </summary>
	private bool initLabelTopLeft;

	private bool initLabelLeft;

	private bool initPause;

	private bool labelIntro;

	private bool initLabelIntro;

	private bool labelMission;

	private bool initLabelMission;

	private Color colorMission;

	private Color colorRouge;

	private Color colorVert;

	public Texture RadarTexture;

	public bool hasRadar;

	private Vector2 radarCenter;

	public Transform radarTarget;

	public Transform radarFrom;

	/// <summary>
	/// Its calculParam fills angleXZ, which is both the arrow's rotation in degrees and the value
	/// tested against 90 for the wrong-way warning.
	/// </summary>
	private Param2Point myParam2Point;

	/// <summary>
	/// Seconds left for the intro message; Update counts it down to exactly zero, and OnGUI shows
	/// the intro only while it is above zero.
	/// </summary>
	private float deltaIntro;

	private bool isFin;

	private bool labelLimit;

	/// <summary>
	/// Enables the wrong-way test in Update; ecrireTopLeft sets it from the mission type and Clear
	/// turns it off.
	/// </summary>
	private bool radarAlert;

	/// <summary>
	/// Wrong-way time in seconds: it grows while the target is behind and shrinks one and a half
	/// times as fast once it is ahead again.
	/// </summary>
	private float beginCountAlert;

	/// <summary>
	/// Latched true after more than 2 s of wrong way, and false again only after beginCountAlert
	/// has dropped back to zero.
	/// </summary>
	private bool activeAlert;

	public bool isInstruction;

	public AudioSource audioTypeWriter;

	public GameObject InstructionCanvas;

	public Text InstructionText;

	private string msgInstruction;

	private int countLettreInstruction;

	/// <summary>
	/// Seconds from the start of an instruction until it hides itself, counted together with the
	/// start delay; 99999 when no limit was given.
	/// </summary>
	private float countTotalInstruction;

	private float countDelayInstruction;

	private float countTimeInstruction;

	private float delayInstruction;

	/// <summary>
	/// Seconds between two typed letters; Awake overwrites any value set in the Inspector.
	/// </summary>
	public float waitTime;

	public bool isArabic;

	private string msgLimit;

	private void Awake()
	{
		// With either localization flag set, text is shown at once instead of being typed;
		// otherwise one letter appears every 0.06 s, so a 50-letter message takes about 3 s.
		if (FPLocalization.replaceFonts || FPLocalization.laterByLater)
		{
			isArabic = true;
			waitTime = 0f;
		}
		else
		{
			waitTime = 0.06f;
		}
		colorRouge = new Color(0.88f, 0f, 0f);
		colorVert = new Color(0f, 0.88f, 0f);
		hasFailedExplication = false;
		RadarTexture = Resources.Load("img/fleche") as Texture2D;
		labelRectTopLeft = new Rect(0f, 0f, 0f, 0f);
		labelRectIntro = new Rect(0f, 0f, 0f, 0f);
		labelRectMission = new Rect(0f, 0f, 0f, 0f);
		labelRectPause = new Rect(0f, 0f, 0f, 0f);
		labelRectLeft = new Rect(0f, 0f, 0f, 0f);
		// Arrow size scales with screen width: with WidthRatio 1 the arrow is 54 by 54 pixels at y
		// = 2, turning about its centre (27, 27).
		float arrowSize = 54f * Config.WidthRatio;
		radarRectTopLeft = new Rect(0f, 2f * Config.WidthRatio, arrowSize, arrowSize);
		radarCenter = new Vector2(arrowSize / 2f, arrowSize / 2f);
		// A GameObject named "Player" must exist when Awake runs, or reading its transform throws.
		radarFrom = GameObject.Find("Player").transform;
		myParam2Point = new Param2Point();
		isFin = false;
		colorTopLeft = Color.white;
		isPause = false;
		isInstruction = false;
		// InstructionCanvas must be assigned in the Inspector; it starts hidden and InstructionMsg
		// shows it.
		InstructionCanvas.SetActive(value: false);
		Clear();
	}

	public void changeTextFin()
	{
		// Switches the follow and escort stats from live distance to the final maximum distance
		// until Clear resets it.
		isFin = true;
	}

	public void changeBeacon(Transform t)
	{
		radarTarget = t;
	}

	/// <summary>
	/// The pause banner changed the shared style's font and colour, so the mission and status
	/// labels are marked to set the style and measure again.
	/// </summary>
	public void clearPause()
	{
		isPause = false;
		initLabelMission = false;
		initLabelTopLeft = false;
	}

	public void ecrirePause()
	{
		isPause = true;
		// Makes the next OnGUI size the banner against the current text and screen width.
		initPause = false;
	}

	public void ecrireTopLeft(string msg, int color, bool radar)
	{
		// The label and arrow colour can change without the beacon existing; the arrow is drawn
		// only when radarTarget is not null.
		hasRadar = radar;
		radarAlert = false;
		// The race type enables the wrong-way warning for this label.
		if (Config.currentMISSION.Type == Config.typeRace)
		{
			radarAlert = true;
		}
		// Without an object named "Beacon", radarTarget keeps whatever it pointed at before, for
		// example a value given through changeBeacon.
		if (GameObject.Find("Beacon"))
		{
			radarTarget = GameObject.Find("Beacon").transform;
		}
		msgTopLeft = msg;
		// Colour codes are 0 white, 1 red and 2 green; any other value keeps the previous colour.
		if (color == 0)
		{
			colorTopLeft = Color.white;
		}
		else if (color == 1)
		{
			colorTopLeft = colorRouge;
		}
		else if (color == 2)
		{
			colorTopLeft = colorVert;
		}
		labelTopLeft = true;
		initLabelTopLeft = false;
	}

	public void Clear()
	{
		labelTopLeft = false;
		labelIntro = false;
		labelMission = false;
		labelLimit = false;
		deltaIntro = 0f;
		// Hides the warning line and empties its message; the intro is stopped by zeroing its
		// timer as well as its flag.
		ecrireLimit(write: false, string.Empty);
		failedExplication = string.Empty;
		radarAlert = false;
		// Also hides the instruction Canvas and lets the status label and stats show again.
		InstructionEnd();
		isFin = false;
	}

	private void Update()
	{
		// Clamped so a long frame cannot leave the timer negative.
		if (deltaIntro > 0f)
		{
			deltaIntro -= Time.deltaTime;
			if (deltaIntro <= 0f)
			{
				deltaIntro = 0f;
			}
		}
		if (hasRadar && radarTarget != null)
		{
			myParam2Point.calculParam(radarFrom.position, radarTarget.position, radarFrom.eulerAngles.y);
			// Config.Step must be 1 for the warning to be tested; in other steps the warning line
			// keeps its last state.
			if (radarAlert && Config.Step == 1)
			{
				// Once the alert is active the counter stops growing, so recovery time is bounded:
				// after 2.1 s of wrong way, facing forward clears the alert after 1.4 s. At
				// exactly 90 degrees neither branch runs and the counter holds.
				if (Mathf.Abs(myParam2Point.angleXZ) > 90f && !activeAlert)
				{
					beginCountAlert += Time.deltaTime;
					if (beginCountAlert > 2f)
					{
						activeAlert = true;
					}
				}
				else if (Mathf.Abs(myParam2Point.angleXZ) < 90f && beginCountAlert > 0f)
				{
					beginCountAlert -= Time.deltaTime * 1.5f;
					if (beginCountAlert <= 0f)
					{
						activeAlert = false;
					}
				}
				// Called every frame while the test runs, so it replaces any other message on the
				// warning line and shows or hides the line to match the alert.
				ecrireLimit(activeAlert, "!! " + FPLocalization.Instance.GetTS("wrong_way") + " !!");
			}
		}
		if (isInstruction)
		{
			InstructionTypeWriter();
		}
	}

	private void OnGUI()
	{
		GUI.skin = Config.guiskin;
		// Depth 1 places this HUD behind GUI drawn with a lower depth value.
		GUI.depth = 1;
		if (isPause)
		{
			string text = FPLocalization.Instance.GetTS("pause");
			// Any mission step other than 0 adds the mission word to the banner text.
			if (Config.MissionStep != 0)
			{
				text = FPLocalization.Instance.GetTS("pause") + " : " + FPLocalization.Instance.GetTS("mission");
			}
			if (!initPause)
			{
				initPause = true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(22f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = Color.white;
				// Width adds 10 scaled pixels of margin and x is set so the label's right edge
				// touches the screen edge: a 200 px text with WidthRatio 1 gives a 210 px label at
				// x = Screen.width - 210.
				Vector2 textSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(text));
				float width = textSize.x + Mathf.RoundToInt(10f * Config.WidthRatio);
				float height = textSize.y + 4f * Config.WidthRatio;
				labelRectPause.x = Screen.width - width;
				labelRectPause.y = 12f * Config.HeightRatio;
				labelRectPause.width = width;
				labelRectPause.height = height;
			}
			GUI.Label(labelRectPause, text, "GameLabelTopLeft");
		}
		else if (labelIntro && deltaIntro > 0f)
		{
			if (!initLabelIntro)
			{
				initLabelIntro = true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(22f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = Color.white;
				Vector2 textSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msgIntro));
				float width = textSize.x + Mathf.RoundToInt(10f * Config.WidthRatio);
				float height = textSize.y + 4f * Config.WidthRatio;
				labelRectIntro.x = Screen.width - width;
				labelRectIntro.y = 12f * Config.HeightRatio;
				labelRectIntro.width = width;
				labelRectIntro.height = height;
			}
			GUI.Label(labelRectIntro, msgIntro, "GameLabelTopLeft");
		}
		else if (labelMission)
		{
			if (!initLabelMission)
			{
				initLabelMission = true;
				GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(30f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10f * Config.WidthRatio);
				GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = colorMission;
				Vector2 textSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msgMission));
				float width = textSize.x + Mathf.RoundToInt(10f * Config.WidthRatio);
				float height = textSize.y + 4f * Config.WidthRatio;
				labelRectMission.x = Screen.width - width;
				labelRectMission.y = 12f * Config.HeightRatio;
				labelRectMission.width = width;
				labelRectMission.height = height;
			}
			GUI.Label(labelRectMission, msgMission, "GameLabelTopLeft");
		}
		else
		{
			if (labelLimit)
			{
				GUI.skin.GetStyle("GameLabelLimit").fontSize = Mathf.RoundToInt(32f * Config.WidthRatio);
				// Spans the full screen width at 15% of the screen height.
				GUI.Label(new Rect(0f, Screen.height * 0.15f, Screen.width, 50f * Config.WidthRatio), msgLimit, "GameLabelLimit");
			}
			// While an instruction is active the status label and stats are hidden; the warning
			// line above still shows.
			if (!isInstruction)
			{
				if (!Config.showGUI)
				{
					return;
				}
				if (labelTopLeft)
				{
					if (!initLabelTopLeft)
					{
						initLabelTopLeft = true;
						GUI.skin.GetStyle("GameLabelTopLeft").fontSize = Mathf.RoundToInt(19f * Config.WidthRatio);
						GUI.skin.GetStyle("GameLabelTopLeft").padding.right = Mathf.RoundToInt(10f * Config.WidthRatio);
						GUI.skin.GetStyle("GameLabelTopLeft").normal.textColor = colorTopLeft;
						Vector2 textSize = GUI.skin.GetStyle("GameLabelTopLeft").CalcSize(new GUIContent(msgTopLeft));
						float width = textSize.x + Mathf.RoundToInt(10f * Config.WidthRatio);
						float height = textSize.y + 4f * Config.WidthRatio;
						labelRectTopLeft.x = Screen.width - width;
						labelRectTopLeft.y = 12f * Config.HeightRatio;
						labelRectTopLeft.width = width;
						labelRectTopLeft.height = height;
						if (hasRadar)
						{
							// Places the arrow left of the label, overlapping it by a tenth of the
							// arrow's width; its y stays the value set in Awake.
							radarRectTopLeft.x = labelRectTopLeft.x - radarRectTopLeft.width * 0.9f;
						}
					}
					GUI.Label(labelRectTopLeft, msgTopLeft, "GameLabelTopLeft");
					if (hasRadar && radarTarget != null)
					{
						// Rotating around the arrow centre changes GUI.matrix for everything drawn
						// after it, so the saved matrix is put back right after the texture is
						// drawn.
						Matrix4x4 matrix = GUI.matrix;
						GUIUtility.RotateAroundPivot(myParam2Point.angleXZ, new Vector2(radarRectTopLeft.x + radarCenter.x, radarRectTopLeft.y + radarCenter.y));
						GUI.DrawTexture(radarRectTopLeft, RadarTexture);
						GUI.matrix = matrix;
					}
				}
				// The stats box is drawn only in mission step 2.
				if (Config.MissionStep != 2)
				{
					return;
				}
				// The two stats styles are set up once and never marked for setup again by this
				// class.
				if (!initLabelLeft)
				{
					initLabelLeft = true;
					GUI.skin.GetStyle("GameLabelLeft").fontSize = Mathf.RoundToInt(15f * Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelLeft").padding.right = Mathf.RoundToInt(10f * Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelLeft").normal.textColor = Color.white;
					GUI.skin.GetStyle("GameLabelLeft2").fontSize = Mathf.RoundToInt(13f * Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelLeft2").padding.right = Mathf.RoundToInt(10f * Config.WidthRatio);
					GUI.skin.GetStyle("GameLabelLeft2").normal.textColor = Color.white;
				}
				string firstLine = string.Empty;
				string secondLine = string.Empty;
				Color firstLineColor = Color.white;
				Color secondLineColor = Color.white;
				// The parcours and follow-me types are handled inside the default branch. Any type that
				// is not listed leaves both lines empty, so nothing is drawn.
				switch (Config.currentMISSION.Type)
				{
				default:
					// Follow and escort missions show the same numbers: winScore is the current
					// distance, currentScore the maximum, and -1 in currentScore shows dashes
					// instead.
					switch (Config.currentMISSION.Type)
					{
					case Config.typeParcours:
						firstLine = FPLocalization.Instance.GetTS("stars_collected") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString()) + FPLocalization.Instance.NumberToLocalizedString(" / 2");
						break;
					case Config.typeFollowMe:
						if (!isFin && Config.currentScore != -1f)
						{
							// winScore must be a number float.Parse accepts in the current
							// culture. With opt1 = 50 and opt2 = 80, a distance of 60 turns the
							// line orange and 85 turns it red.
							float distance = float.Parse(Config.winScore);
							if (distance >= Config.currentMISSION.opt2)
							{
								firstLineColor = new Color(0.9f, 0.18f, 0.18f);
							}
							else if (distance >= Config.currentMISSION.opt1)
							{
								firstLineColor = new Color(0.9f, 0.46f, 0.17f);
							}
							firstLine = FPLocalization.Instance.GetTS("distance") + " : " + FPLocalization.Instance.NumberToLocalizedString(Config.winScore) + " " + FPLocalization.Instance.GetTS("m");
							secondLine = FPLocalization.Instance.GetTS("max_distance") + " : " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString("F1")) + " " + FPLocalization.Instance.GetTS("m");
						}
						else if (isFin)
						{
							firstLineColor = new Color(1f, 1f, 1f);
							firstLine = FPLocalization.Instance.GetTS("max_distance") + " : " + FPLocalization.Instance.NumberToLocalizedString(Config.winScore) + " " + FPLocalization.Instance.GetTS("m");
						}
						else
						{
							firstLine = FPLocalization.Instance.GetTS("distance") + " : -- " + FPLocalization.Instance.GetTS("m");
							secondLine = FPLocalization.Instance.GetTS("max_distance") + " : -- " + FPLocalization.Instance.GetTS("m");
						}
						break;
					}
					break;
				case Config.typeCheckpoint:
					firstLine = FPLocalization.Instance.GetTS("time") + " : " + FPLocalization.Instance.NumberToLocalizedString(Config.winScore) + " " + FPLocalization.Instance.GetTS("sec");
					// opt1 selects which contact is reported, 0, 1 or 2; any other value leaves
					// the second line empty. A non-zero currentScore means contact and turns the
					// line red.
					if (Config.currentMISSION.opt1 == 0f)
					{
						if (Config.currentScore != 0f)
						{
							secondLineColor = colorRouge;
							secondLine = FPLocalization.Instance.GetTS("touched_ring") + " : " + FPLocalization.Instance.GetTS("yes");
						}
						else
						{
							secondLine = FPLocalization.Instance.GetTS("touched_ring") + " : " + FPLocalization.Instance.GetTS("no");
						}
					}
					else if (Config.currentMISSION.opt1 == 1f)
					{
						if (Config.currentScore != 0f)
						{
							secondLineColor = colorRouge;
							secondLine = "Touched Grass : YES";
						}
						else
						{
							secondLine = "Touched Grass : NO";
						}
					}
					else if (Config.currentMISSION.opt1 == 2f)
					{
						if (Config.currentScore != 0f)
						{
							secondLineColor = colorRouge;
							secondLine = "Touched Border : YES";
						}
						else
						{
							secondLine = "Touched Border : NO";
						}
					}
					break;
				case Config.typeDockerBoat:
					firstLine = FPLocalization.Instance.GetTS("stars_collected") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString()) + FPLocalization.Instance.NumberToLocalizedString(" / 1");
					// A currentScore3 of zero reads as the correct side being up.
					if (Config.currentScore3 == 0f)
					{
						secondLineColor = Color.white;
						secondLine = FPLocalization.Instance.GetTS("correct_side_up") + " : " + FPLocalization.Instance.GetTS("yes");
					}
					else
					{
						secondLineColor = colorRouge;
						secondLine = FPLocalization.Instance.GetTS("correct_side_up") + " : " + FPLocalization.Instance.GetTS("no");
					}
					break;
				case Config.typeRescueHeli:
					firstLine = FPLocalization.Instance.GetTS("stars_collected") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString() + " / 2");
					break;
				case Config.typeTempest:
					firstLine = FPLocalization.Instance.GetTS("stars_collected") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString() + " / 2");
					break;
				case Config.typeCanadair:
					firstLine = FPLocalization.Instance.GetTS("stars_collected") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString() + " / 2");
					if (Config.currentScore2 != 0f)
					{
						secondLineColor = colorVert;
						secondLine = FPLocalization.Instance.GetTS("above_fire") + " : " + FPLocalization.Instance.GetTS("yes");
					}
					else
					{
						secondLineColor = Color.white;
						secondLine = FPLocalization.Instance.GetTS("above_fire") + " : " + FPLocalization.Instance.GetTS("no");
					}
					break;
				case Config.typeNoEscapeRocket:
					// The same score is labelled according to NoEscapeRocket.single.
					if (!NoEscapeRocket.single)
					{
						firstLine = FPLocalization.Instance.GetTS("gangsters_crashed") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString() + " / 3");
					}
					else
					{
						firstLine = FPLocalization.Instance.GetTS("vehicles_destroyed") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString() + " / 3");
					}
					break;
				case Config.typeNoEscape:
					firstLine = FPLocalization.Instance.GetTS("gangsters_crashed") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString() + " / 3");
					break;
				case Config.typeNoEscapeMagnet:
					firstLine = FPLocalization.Instance.GetTS("gangsters_crashed") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString() + " / 2");
					break;
				case Config.typeWreck:
					firstLine = FPLocalization.Instance.GetTS("stars_collected") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString()) + FPLocalization.Instance.NumberToLocalizedString(" / 2");
					break;
				case Config.typeRadar:
					firstLine = FPLocalization.Instance.GetTS("stars_collected") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString()) + FPLocalization.Instance.NumberToLocalizedString(" / 2");
					break;
				case Config.typeTutorial:
					// The tutorial shows its stars only once currentScore3 is 1; otherwise both
					// lines stay empty and no box is drawn.
					if (Config.currentScore3 == 1f)
					{
						firstLine = FPLocalization.Instance.GetTS("stars_collected") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString()) + FPLocalization.Instance.NumberToLocalizedString(" / 2");
					}
					break;
				case Config.typeTruck:
					firstLine = FPLocalization.Instance.GetTS("time") + " : " + FPLocalization.Instance.NumberToLocalizedString(Config.winScore) + " " + FPLocalization.Instance.GetTS("sec");
					if (Config.currentScore2 != 0f)
					{
						secondLineColor = colorVert;
						secondLine = FPLocalization.Instance.GetTS("backwards") + " : " + FPLocalization.Instance.GetTS("yes");
					}
					else
					{
						secondLineColor = Color.white;
						secondLine = FPLocalization.Instance.GetTS("backwards") + " : " + FPLocalization.Instance.GetTS("no");
					}
					break;
				case Config.typeDodge:
					firstLine = FPLocalization.Instance.GetTS("gangsters_crashed") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString() + " / 3");
					break;
				case Config.typeDemolition:
					// Progress is rounded to a whole percent and the line turns green while
					// ChaseMission1 reports chasing.
					firstLine = FPLocalization.Instance.GetTS("target_capture") + ": " + FPLocalization.Instance.NumberToLocalizedString(ChaseMission1.chasingProgress.ToString("f0")) + "%";
					secondLine = FPLocalization.Instance.GetTS("time") + " : " + FPLocalization.Instance.NumberToLocalizedString(Config.winScore) + " " + FPLocalization.Instance.GetTS("sec");
					if (ChaseMission1.isCHASING)
					{
						firstLineColor = Color.green;
					}
					else
					{
						firstLineColor = Color.white;
					}
					break;
				case Config.typeParking:
					firstLine = FPLocalization.Instance.GetTS("stars_collected") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString()) + FPLocalization.Instance.NumberToLocalizedString(" / 2");
					break;
				case Config.typeRescue:
					firstLine = "Arrest progression : " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore2 + "%");
					break;
				case Config.typeEscortShip:
					if (!isFin && Config.currentScore != -1f)
					{
						float distance = float.Parse(Config.winScore);
						if (distance >= Config.currentMISSION.opt2)
						{
							firstLineColor = new Color(0.9f, 0.18f, 0.18f);
						}
						else if (distance >= Config.currentMISSION.opt1)
						{
							firstLineColor = new Color(0.9f, 0.46f, 0.17f);
						}
						firstLine = FPLocalization.Instance.GetTS("distance") + " : " + FPLocalization.Instance.NumberToLocalizedString(Config.winScore) + " " + FPLocalization.Instance.GetTS("m");
						secondLine = FPLocalization.Instance.GetTS("max_distance") + " : " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString("F1")) + " " + FPLocalization.Instance.GetTS("m");
					}
					else if (isFin)
					{
						firstLineColor = new Color(1f, 1f, 1f);
						firstLine = FPLocalization.Instance.GetTS("max_distance") + " : " + FPLocalization.Instance.NumberToLocalizedString(Config.winScore) + " " + FPLocalization.Instance.GetTS("m");
					}
					else
					{
						firstLine = FPLocalization.Instance.GetTS("distance") + " : -- " + FPLocalization.Instance.GetTS("m");
						secondLine = FPLocalization.Instance.GetTS("max_distance") + " : -- " + FPLocalization.Instance.GetTS("m");
					}
					break;
				case Config.typeBirds:
					// The distance line appears only when currentScore2 is above zero, and opt1 =
					// 1 picks the wolf label.
					if (Config.currentScore2 > 0f)
					{
						secondLine = "Distance : " + Config.currentScore2.ToString("F1");
					}
					if (Config.currentMISSION.opt1 == 1f)
					{
						firstLine = "Wolf hurt : " + Config.currentScore;
					}
					else
					{
						firstLine = "Sheep hurt : " + Config.currentScore;
					}
					break;
				case Config.typeDemolitionCount:
					firstLine = FPLocalization.Instance.GetTS("explode_things") + ": " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString() + " / 9");
					break;
				case Config.typePedestrian:
					firstLine = "Timeleft : " + Config.winScore + " sec";
					secondLine = "Animals down : " + Config.currentScore;
					break;
				case Config.typeSurvive:
					// currentScore2 is floored before being turned into a position text.
					firstLine = "Position : " + GarnonoUtils.NbToPos(Mathf.FloorToInt(Config.currentScore2));
					break;
				case 20:
					firstLine = "Collision Cars : " + Config.currentScore + string.Empty;
					break;
				case 23:
					firstLine = "Timeleft : " + FPLocalization.Instance.NumberToLocalizedString(Config.winScore) + " " + FPLocalization.Instance.GetTS("sec");
					secondLine = "Car Accident : " + FPLocalization.Instance.NumberToLocalizedString(Config.currentScore.ToString()) + " " + FPLocalization.Instance.GetTS("m");
					break;
				}
				// Nothing is drawn when the first line is empty, even if a second line was set.
				if (firstLine.Length > 0)
				{
					Vector2 boxSize;
					if (secondLine.Length > 0)
					{
						Vector2 firstLineSize = GUI.skin.GetStyle("GameLabelLeft").CalcSize(new GUIContent(firstLine));
						Vector2 secondLineSize = GUI.skin.GetStyle("GameLabelLeft2").CalcSize(new GUIContent(secondLine));
						// Takes the whole size of the wider line: if the first line measures 150
						// px and the second 170 px, the box is sized from the second, giving 180
						// px with WidthRatio 1.
						boxSize = ((!(firstLineSize.x < secondLineSize.x)) ? firstLineSize : secondLineSize);
					}
					else
					{
						boxSize = GUI.skin.GetStyle("GameLabelLeft").CalcSize(new GUIContent(firstLine));
					}
					float width = boxSize.x + Mathf.RoundToInt(10f * Config.WidthRatio);
					float height = boxSize.y + 6f * Config.WidthRatio;
					labelRectLeft.x = Screen.width - width;
					// Sits 6 scaled pixels under the status label's last rect, which keeps its
					// previous value when that label is not drawn this frame.
					labelRectLeft.y = 6f * Config.HeightRatio + labelRectTopLeft.y + labelRectTopLeft.height;
					labelRectLeft.width = width;
					labelRectLeft.height = height;
					GUI.color = firstLineColor;
					GUI.Label(labelRectLeft, firstLine, "GameLabelLeft");
					if (secondLine.Length > 0)
					{
						// The second line reuses the same width and moves down by the first line's
						// height plus one scaled pixel.
						labelRectLeft.y += labelRectLeft.height + 1f * Config.WidthRatio;
						GUI.color = secondLineColor;
						GUI.Label(labelRectLeft, secondLine, "GameLabelLeft2");
					}
				}
				return;
			}
		}
	}

	public void ecrireIntro(string msg, float time)
	{
		// time is in seconds, counted down in Update.
		deltaIntro = time;
		labelIntro = true;
		initLabelIntro = false;
		// The intro resizes the shared style, so the top label measures itself again after it.
		initLabelTopLeft = false;
		msgIntro = msg;
	}

	public void ecrireLimit(bool write, string msg)
	{
		msgLimit = msg;
		labelLimit = write;
	}

	public void ecrireMission(string msg, int color)
	{
		// Ends any instruction first, so the Canvas is hidden and the mission message is not
		// hidden behind it.
		InstructionEnd();
		// 0 gives white; any other value gives red.
		if (color == 0)
		{
			colorMission = Color.white;
		}
		else
		{
			colorMission = colorRouge;
		}
		labelMission = true;
		initLabelMission = false;
		msgMission = msg;
		if (hasFailedExplication)
		{
			msgMission = msgMission + "\n" + failedExplication;
		}
	}

	/// <summary>
	/// Sets the instruction state with an empty message: the typewriter does nothing, the Canvas
	/// stays as it was, but the status label and stats are hidden until InstructionEnd.
	/// </summary>
	public void InstructionBegin()
	{
		isInstruction = true;
		msgInstruction = string.Empty;
	}

	public void InstructionMsg(string msg, float time, float delay)
	{
		isInstruction = true;
		countLettreInstruction = 0;
		countTimeInstruction = 0f;
		countDelayInstruction = 0f;
		delayInstruction = delay;
		// A time of zero means no time limit in practice, using 99999 s.
		if (time == 0f)
		{
			countTotalInstruction = 99999f;
		}
		else
		{
			countTotalInstruction = time;
		}
		msgInstruction = msg;
		// The Canvas text is emptied before showing it, so no part of an earlier message flashes
		// for a frame.
		InstructionText.text = string.Empty;
		InstructionCanvas.SetActive(value: true);
	}

	public void InstructionEnd()
	{
		isInstruction = false;
		InstructionCanvas.SetActive(value: false);
	}

	private void InstructionTypeWriter()
	{
		// Returns at once for the empty message left by InstructionBegin.
		if (msgInstruction.Length == 0)
		{
			return;
		}
		// delay and total are both counted from the start of the message: with delay 1 and time 5,
		// typing starts after 1 s and the Canvas hides after 5 s.
		if (countDelayInstruction < countTotalInstruction)
		{
			countDelayInstruction += Time.deltaTime;
			if (countDelayInstruction < delayInstruction)
			{
				return;
			}
			if (countDelayInstruction > countTotalInstruction)
			{
				InstructionEnd();
				return;
			}
		}
		if (!isArabic)
		{
			// Shows countLettreInstruction letters and adds one each time the time since the last
			// letter passes waitTime, keeping the remainder so the speed does not drift. Letting
			// the count reach Length + 1 ends typing on the next frame, where the sound is
			// stopped.
			if (countLettreInstruction <= msgInstruction.Length)
			{
				countTimeInstruction += Time.deltaTime;
				InstructionText.text = msgInstruction.Substring(0, countLettreInstruction);
				if (countTimeInstruction > waitTime)
				{
					countTimeInstruction -= waitTime;
					countLettreInstruction++;
					if (!audioTypeWriter.isPlaying)
					{
						audioTypeWriter.Play();
					}
				}
			}
			else if (audioTypeWriter.isPlaying)
			{
				audioTypeWriter.Stop();
			}
		}
		else
		{
			// The whole message appears at once and the typing sound is stopped.
			InstructionText.text = msgInstruction;
			if (audioTypeWriter.isPlaying)
			{
				audioTypeWriter.Stop();
			}
		}
	}
}
