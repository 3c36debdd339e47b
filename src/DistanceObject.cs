using UnityEngine;

/// <summary>
/// Ce script est fait pour le Texte affichant la distance restante jusqu'à la cible.
/// It's meant to be placed on the text showing the remaining distance until the target.
/// </summary>
public class DistanceObject : MonoBehaviour {
	
}
