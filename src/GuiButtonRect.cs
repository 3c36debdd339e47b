using UnityEngine;

/// <summary>
/// The minimap button (MapButton, with MapGui): a press in myRect opens the whole map, the next
/// one closes it.
/// </summary>
public class GuiButtonRect : MonoBehaviour
{
	// Screen points with y up, like Input.mousePosition; ManageGUI sets it before StartMe.
	public Rect myRect;

	private MapGui myMap;
	private bool isOpen = false;

	public void StartMe()
	{
		myMap = GetComponent<MapGui>();
		isOpen = false;
	}

	void Update()
	{
		// MapGui ignores both calls while inactive (during a mission), so the button does too.
		if(myMap == null || !myMap.isActive)
			return;

		if(Input.GetMouseButtonDown(0) && myRect.Contains(Input.mousePosition))
		{
			if(!isOpen)
			{
				myMap.wholemapShow();
			}
			else
			{
				myMap.wholemapHide();
			}
			isOpen = !isOpen;
		}
	}
}
