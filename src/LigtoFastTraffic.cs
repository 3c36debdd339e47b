using UnityEngine;

/// <summary>
/// Traffic flags. LostGui clears both before going back to the menu.
/// </summary>
public class LigtoFastTraffic : MonoBehaviour
{
	public static bool desibleSpawn = false;
	public static bool inMission = false;
}
