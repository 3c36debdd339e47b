/*
 * Each frame turns the object so its forward and up axes match the main camera's, keeping it
 * oriented like the camera.
 */
using UnityEngine;

public class BillboardLook : MonoBehaviour {
	private Camera m_Camera;

    private Transform thisTransform;

	void Awake () {
		m_Camera=Camera.main;
        thisTransform = transform;
	}

    void Update()
    {      
        thisTransform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);

    }
}
