using UnityEngine;

/// <summary>
/// The centre touch area (CenterPad). ManageGUI places its GUITexture, then calls StartMe.
/// </summary>
public class GuiPad : MonoBehaviour
{
	private Rect myRect;

	public void StartMe()
	{
		myRect = ((GUITexture)GetComponent(typeof(GUITexture))).pixelInset;
	}
}
