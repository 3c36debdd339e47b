using UnityEngine;

/// <summary>
/// Ce script est fait pour le Texte affichant la distance restante jusqu'à la mission.
/// It's meant to be placed on the text showing the remaining distance until the mission.
/// </summary>
public class DistanceObjectMission : MonoBehaviour {

}
