/*
 * Keeps at most one of the pause, win, lost and loading-mission panels active. Each show method
 * called with true activates the shared Canvas and its own panel and deactivates the others, and
 * called with false deactivates the whole Canvas. LoadingMissionGui and LostGui reach it through
 * GetComponentInParent.
 */
using UnityEngine;

public class ManageDialog : MonoBehaviour 
{
	public GameObject Canvas;
	public GameObject PauseUI;
	public GameObject WinUI;
	public GameObject LostUI;
	public GameObject LoadingMission;

	public void showPause(bool yes)
	{
		if(yes)
		{
			Canvas.SetActive(true);
			PauseUI.SetActive(true);
		}
		else
		{
			Canvas.SetActive(false);
			PauseUI.SetActive(false);
		}
		
		// Runs in both branches, so opening or closing pause also clears any other panel left
		// active.
		WinUI.SetActive(false);
		LostUI.SetActive(false);
		LoadingMission.SetActive(false);
	}
	
	public void showLoadingMission(bool yes)
	{
		
		if(yes)
		{
			Canvas.SetActive(true);
			LoadingMission.SetActive(true);
		}
		else
		{
			Canvas.SetActive(false);
			LoadingMission.SetActive(false);
		}
		
		WinUI.SetActive(false);
		LostUI.SetActive(false);
		PauseUI.SetActive(false);
	}
	
	public void showWin(bool yes)
	{
		if(yes)
		{
			Canvas.SetActive(true);
			WinUI.SetActive(true);
		}
		else
		{
			Canvas.SetActive(false);
			LoadingMission.SetActive(false);
		}
				
		LoadingMission.SetActive(false);
		LostUI.SetActive(false);
		PauseUI.SetActive(false);
	}
	
	public void showLost(bool yes)
	{
		if(yes)
		{
			Canvas.SetActive(true);
			LostUI.SetActive(true);
		}
		else
		{
			Canvas.SetActive(false);
			LoadingMission.SetActive(false);
		}
				
		LoadingMission.SetActive(false);
		WinUI.SetActive(false);
		PauseUI.SetActive(false);
	}
}
