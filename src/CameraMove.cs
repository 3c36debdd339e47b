using UnityEngine;

/// <summary>
/// On "Main Camera": follows the player from behind and above, pitched down by AngleDefault, raised
/// by UpDefault and moved sideways by RightDefault. Its height eases toward the player's.
/// </summary>
public class CameraMove : MonoBehaviour
{
	// The camera's height now; ManageMission raises it on a respawn so the camera eases down.
	public float currentHeight;

	// Pitch in degrees, and offsets in metres above and to the right of the player.
	public float AngleDefault = 15;
	public float UpDefault = 8;
	public float RightDefault = 0;

	private const float distanceBehind = 20f;
	private const float heightEase = 3f;

	private Transform thisTransform;
	private Transform myPlayer;
	private bool isDecroche = false;

	void Start()
	{
		thisTransform = transform;
		myPlayer = GameObject.Find("Player").transform;

		// ManageMission may have set the height already; 0 means nobody has.
		if(currentHeight == 0)
		{
			currentHeight = myPlayer.position.y + UpDefault;
		}
	}

	public void SetAngle(float angle)
	{
		AngleDefault = angle;
	}

	/// <summary>
	/// true unhooks the camera, which then stays where it is; false hooks it to the player again.
	/// </summary>
	public void StopDecroche(bool yes)
	{
		isDecroche = yes;
	}

	void LateUpdate()
	{
		if(isDecroche)
			return;

		float yaw = myPlayer.eulerAngles.y;
		Quaternion yawRotation = Quaternion.Euler(0, yaw, 0);

		currentHeight = Mathf.Lerp(currentHeight, myPlayer.position.y + UpDefault, heightEase * Time.deltaTime);

		Vector3 pos = myPlayer.position - yawRotation * Vector3.forward * distanceBehind + yawRotation * Vector3.right * RightDefault;
		pos.y = currentHeight;

		thisTransform.position = pos;
		thisTransform.rotation = Quaternion.Euler(AngleDefault, yaw, 0);
	}
}
