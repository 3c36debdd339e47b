using UnityEngine;

/// <summary>
/// A touch button (SecondButton). ManageGUI places its GUITexture, then calls StartMe.
/// </summary>
public class GuiButton : MonoBehaviour
{
	private Rect myRect;

	public void StartMe()
	{
		myRect = ((GUITexture)GetComponent(typeof(GUITexture))).pixelInset;
	}
}
