using UnityEngine;

/// <summary>
/// On "MainStars": its children are the bonus stars, hidden during a mission.
/// </summary>
public class StarsMain : MonoBehaviour
{
	public void ActiveAllStars(bool yes)
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(yes);
		}
	}
}
