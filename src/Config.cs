/*
 * Holds game-wide state and constants as static members of one static class, so scripts share
 * values without holding references to each other. AIMain compares Step with the step constants
 * and currentMISSION.Type with the mission-type constants, and reads currentMISSION.opt1 as a lap
 * limit. CosSinFast builds its tables from TwoPi. Mutable fields keep their values for the life of
 * the app domain, across scene loads, until some code resets them.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Config
{
    /// <summary>
    /// Each part has an explicit value from 0 to 5, so casts between int and PieceEnum keep the
    /// same numbers even if members are reordered.
    /// </summary>
    public enum PieceEnum
    {
        WheelFront = 0,
        WheelRear = 1,
        AileLeft = 2,
        AileRight = 3,
        FuselageMain = 4,
        FuselageRear = 5
    }

    public static bool missionsInit=false;

    public static bool spawnHangar=false;

    public static float debugint=1;

    public static bool DEBUG=false;


    public static string ID = "copteroffroad";
    public static string BundleID = "com.example.HelicopterFlyingRescueSimulator"; //for admob
    public static string GameName = "Helicopter Rescue Simulator";

    public static int STARS=0;
    public static int CAR=0;
    public static Color COLORCAR;
    public static float DistanceKM=0;
    public static float MaxSpeed=0;
    public static bool missionTutorial = true;
    public static Vector3 ForcePositionCopter=Vector3.zero;
    public static Quaternion ForceRotationCopter=Quaternion.identity;

    public static bool NOADS= true;
    public static bool UNLOCKLASTLEVEL = false;

    public static int constLowFps1 = 30;
    public static int constLowFps2 = 20;


    public static bool PauseBecauseInterstitial = false;
    public static bool isInitialized = false;
    public static bool showIntro = true;
    public static bool comeFromOpengl = false;

    public static int nbMissionMenu = 0;
    public static int nbMissionJouer = 0;
    public static int nbMissionRefuel = 0;
	public static int SelectPage=0;

    public static bool refreshObjectQuality=false;
	public static float refreshObjectQualityTime=0;

	public static float StoneDistance;
	public static float StoneBillboard;
	public static float ObjectDistance;

    public static Toast myToast;

    public static bool Tablette = false;
    public static bool MiniTablette = false;
    public static bool Mini = false;

    public static float FictifWidth = 800;
    public static float FictifHeight = 480;
    public static float HeightRealRatio = 480;
    public static float WidthRealRatio = 1;

    public static int Pad = 1;

    public static int Quality = 0;

    public static GUISkin guiskin;

    /// <summary>
    /// This is set once at class initialization. CosSinFast divides by it to turn radians into
    /// table indices, so it must stay nonzero.
    /// </summary>
    public static float TwoPi = Mathf.PI * 2;


    public static float WidthRatio = 1;
    public static float HeightRatio = 1;

    public static float screenDPI = 1;

    public static bool showGUI = false;

    public static int winNbStar = 0;
    public static float currentScore = 0;
    public static float currentScore2 = 0;
    public static float currentScore3 = 0;
    public static string winScore = string.Empty;

    public static bool LOW_FPS = false;
    public static bool LOWMENU_FPS = false;
    public static bool VERY_LOW_FPS = false;

    public static bool forceLOWFPS = false;


    public static bool leftHand = false;
    public static int PadMode = 0;
    public static bool CloseWhenAwake = false;

    /// <summary>
    /// The touch states 0 to 5 are distinct, so a single int can hold exactly one of them.
    /// </summary>
    public const int touchNone = 0;
    public const int touchDown = 1;
    public const int touchMove = 2;
    public const int touchUpIn = 3;
    public const int touchUpOut = 4;
    public const int touchUp = 5;


    /// <summary>
    /// Phase values for Step. The numbers do not follow the flow (the intro camera is 7, in-game is
    /// 1), so compare Step only with the named constants and never against ranges. AIMain handles
    /// triggers only in stepInGame and stepInGameButNotReady.
    /// </summary>
    public const int stepRotation = 0;
    public const int stepIntroCam = 7;
    public const int stepInGame = 1;
    public const int stepFin = 2;
	public const int stepFinFailed = 6;
	public const int stepPause = 3;
	public const int stepSlowMotion = 4;
	public const int stepInGameButNotReady = 5;
    public const int stepLoadingMission = 8;
    public const int stepWinMission = 9;
    public const int stepRefuel = 10;

    public static int isCockpit = 0;




    /// <summary>
    /// Until assigned, this defaults to 0, which equals stepRotation.
    /// </summary>
    public static int Step;
    public static int LastStep;

    /// <summary>
    /// Null until a mission is chosen. AIMain.Start reads currentMISSION.Type without a null check,
    /// so this must be set before any AIMain starts.
    /// </summary>
    public static OneMission currentMISSION = null;

    /// <summary>
    /// This is a separate 0 to 3 phase set, used with MissionStep rather than Step. Equal numbers
    /// here and in the step constants mean different things.
    /// </summary>
    public const int mstepNone = 0;
    public const int mstepLoading = 1;
    public const int mstepInGame = 2;
    public const int mstepEnd = 3;

    public static int nbMission = 0;
    /// <summary>
    /// Stays null until a list is assigned, so readers must check it before iterating.
    /// </summary>
    public static List<OneMission> AllMissions = null;

    // Mission-state
    public static int MissionStep = 0;

    // Slowmotion-settings
    public static float SpeedAdjust = 4.0f;
    public static float slowMotionSpeed=0.2f;

    // Mission-Variables (MissionTypes)
    public const int typeFreeFlight = 0;
    /// <summary>
    /// Mission type ids compared against currentMISSION.Type. The values have gaps (2, 5, 8, 19),
    /// so they work as identifiers and not as indices. AIMain looks up its mission component by
    /// typeNoEscape (25), typeNoEscapeRocket (40) and typeNoEscapeMagnet (41).
    /// </summary>
    public const int typeParking = 2;
    public const int typeCheckpoint = 5;
    public const int typeFollowMe = 8;
    public const int typeBirds = 19;
    public const int typeParcours = 22;
	public const int typeRace = 24;
    public const int typeNoEscape = 25;
    public const int typeDemolition = 26;
    public const int typePedestrian = 27;
    public const int typeSurvive = 28;
    public const int typeDodge = 29;
    public const int typeDemolitionCount = 30;
    public const int typeRescue = 31;
    public const int typeRadar = 32;
    public const int typeTutorial = 33;
    public const int typeRescueHeli = 34;
    public const int typeCanadair = 35;
	public const int typeTruck = 36;
	public const int typeWreck = 37;
	public const int typeTempest = 38;
    public const int typeDockerBoat = 39;
    public const int typeNoEscapeRocket=40;
    public const int typeNoEscapeMagnet=41;
    public const int typeSpotlightFind=42;
	public const int typeEscortShip=43;
	public const int typeDestroyTarget=44;

    public static AudioSource AudioGengine;
    public static float AudioTime = 0;

	public static bool StatOnce=false;

    public static bool muteAll = false;
    public static bool muteMusic = false;

    // Mission-Budget-Variables
    public const int typeSBNone = 0;
    /// <summary>
    /// Budget type ids, alongside typeSBNone 0.
    /// </summary>
    public const int typeSBCanadair = 1;

    public static int PubProvider = 0;
    public static int PubHz = 1;

    public static int menHangar = 1; //Current Heli
    public static bool toMenu = false; //We back to menu or not

	public static bool failedLevelInt=false; 
    public static int completeMap1 = 0;
    public static int completeMap2 = 0;


    public static bool hasOptedIntoPersonalisedAds = true;
}//class
