using UnityEngine;

/// <summary>
/// A touch pad (LeftPad, RightPad). ManageGUI places its GUITexture, then calls StartMe.
/// </summary>
public class GuiPadXY : MonoBehaviour
{
	private Rect myRect;
	private float mySize;

	public void StartMe(float size)
	{
		myRect = ((GUITexture)GetComponent(typeof(GUITexture))).pixelInset;
		mySize = size;
	}
}
