using UnityEngine;

/// <summary>
/// Undoes what an interstitial ad may have left: the pause flag, a stopped time scale and the
/// listener pause, which goes back to the player's mute setting.
/// </summary>
public static class fixico
{
	public static void fix()
	{
		Config.PauseBecauseInterstitial = false;
		Time.timeScale = 1;
		AudioListener.pause = Config.muteAll;
	}
}
