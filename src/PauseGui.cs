using UnityEngine;

/// <summary>
/// Pause dialog. ManageGUI's pause button calls askForPause both to pause and to resume.
/// </summary>
public class PauseGui : MonoBehaviour
{
	Write myWrite;

	void Awake()
	{
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
	}

	public void askForPause()
	{
		if(Config.Step == Config.stepPause)
		{
			// Play goes on in the step it was paused in.
			Config.Step = Config.LastStep;
			GetComponentInParent<ManageDialog>().showPause(false);
			myWrite.clearPause();
		}
		else
		{
			Config.LastStep = Config.Step;
			Config.Step = Config.stepPause;
			GetComponentInParent<ManageDialog>().showPause(true);
			myWrite.ecrirePause();
		}
	}

	public void onClick_Garage()
	{
		// The map scene puts the copter back at the hangar when it loads again.
		Config.spawnHangar = true;
		Application.LoadLevel("Garage");
	}
}
