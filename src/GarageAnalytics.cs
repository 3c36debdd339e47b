/*
 * Static flags and counters log garage-message events to the console. showedGarage and
 * visitedGarage are restored from PlayerPrefs keys in Awake.
 */
using UnityEngine;

public class GarageAnalytics : MonoBehaviour
{
	public static bool visitedGarage = false;
	public static float gameplayTime = 0.0f;

	public static bool showedGarage  = false;
	public static int stepAction = 0;
	public static bool startSession = false;

	public static int heliName = 0;

	public static void ShowMessage()
	{
		showedGarage = true;
		PlayerPrefs.SetInt("GarageMessageShowed", 1);
		Debug.Log("Showed Garage Message");
	}

	public static void messageOk()
	{
		 startSession = true;
		Debug.Log("MessageOk");
	}

	public static void messageCancel()
	{
		Debug.Log("MessageCancel");
	}

	public static void buyCarAfterMessage(int numberCar)
	{
		// The car index is logged one-based, so index 0 is reported as car 1.
		int oneBasedNumber = numberCar + 1;
		// stepAction counts actions taken after the message, and JustExitGarage logs only while it
		// is still zero.
		stepAction +=1;
		Debug.Log("Action After Garage Message Action Number Step " + stepAction + " Buy a new car Number " + oneBasedNumber);
	}
	
	public static void buyCarAfterMessageIAP(int numberCar)
	{
		int _numberCar = numberCar + 1;
		stepAction +=1;
		Debug.Log("Action After Garage Message Action Number Step " + stepAction + " Buy a new car Number " + _numberCar);
	}

	public static void ChangeColorAfterMessage(int numberCar)
	{
		int oneBasedNumber = numberCar + 1;
		stepAction +=1;
		Debug.Log("Action After Garage Message Action Number Step " + stepAction + " Change Color Car Number " + oneBasedNumber);
	}

	public static void JustExitGarage()
	{
		if (stepAction == 0)
		{
			Debug.Log("Just ExitGarage");
		}
	}

	void Awake ()
	{
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		
		// Only the presence of the key is checked, not its stored value.
		if(PlayerPrefs.HasKey("GarageMessageShowed")){
			showedGarage = true;
		}
			
		if(PlayerPrefs.HasKey("visitedGarage")){
			visitedGarage = true;
		}

		// Every Awake resets gameplayTime to 600, whatever value it held before.
		gameplayTime = 600f;
	}

}
