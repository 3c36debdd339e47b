using UnityEngine;

/// <summary>
/// Publishes a font for text built in code (ManageGUI's bonus-star button).
/// </summary>
public class changeFont : MonoBehaviour
{
	public Font newFont;

	public static Font MyFont;

	void Awake()
	{
		MyFont = newFont;
	}
}
