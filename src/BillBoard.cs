/*
 * Gives this object the main camera's rotation every frame, using both transforms cached in Awake.
 */
using UnityEngine;

public class BillBoard : MonoBehaviour {

    private Transform thisTransform;
    private Transform camTransform;

	void Awake () {
		thisTransform=transform;
		camTransform=Camera.main.transform;
	}

	void Update () {	
		thisTransform.rotation=camTransform.rotation;
	}
}
