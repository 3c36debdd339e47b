using UnityEngine;

/// <summary>
/// Chase state that Write shows: the capture progress in percent and whether the chase is on.
/// </summary>
public class ChaseMission1 : MonoBehaviour
{
	public static float chasingProgress = 0;
	public static bool isCHASING = false;
}
