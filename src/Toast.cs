using UnityEngine;

/// <summary>
/// Shows a short message near the bottom centre of the screen for about 2 seconds. Scripts reach
/// it through Config.myToast.
/// </summary>
public class Toast : MonoBehaviour
{
	private string msgToast = string.Empty;
	private float timeToast = 0;

	void Awake()
	{
		Config.myToast = this;
	}

	public void showToast(string msg)
	{
		// A new message replaces the one showing and restarts the 2 seconds.
		msgToast = msg;
		timeToast = 2f;
	}

	void Update()
	{
		if(timeToast > 0)
		{
			timeToast -= Time.deltaTime;
		}
	}

	void OnGUI()
	{
		if(timeToast <= 0)
			return;

		GUI.skin = Config.guiskin;

		// 400 x 40 design units, centred, 40 units above the bottom edge.
		float width = 400 * Config.WidthRatio;
		float height = 40 * Config.WidthRatio;
		Rect rectToast = new Rect((Screen.width - width) / 2f, Screen.height - height - 40 * Config.WidthRatio, width, height);

		GUI.Label(rectToast, msgToast);
	}
}
