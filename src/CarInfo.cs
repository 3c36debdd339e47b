using UnityEngine;

/// <summary>
/// Garage data of one helicopter, read by CamGarage.
/// </summary>
public class CarInfo : MonoBehaviour
{
	// Key of the saves "iap-<ID>" and "color-<ID>-r/g/b", and the sku passed to retourPurchaseOK.
	public string ID;

	public Color defaultColor;
	public Material MainTexture;
	public bool canColor;

	// 0..100, for the garage progress bars.
	public float Acc100;
	public float Speed100;
	public float Hand100;

	// 0 means free.
	public int StarToUnlock;
	public bool CompleteMapUnlock;
	public bool TimeToUnlock;
	public float TimeToUnlockDay;
	public bool DateToUnlock;
}
