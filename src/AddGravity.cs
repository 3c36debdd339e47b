/*
 * Pulls a non-kinematic rigidbody down with an extra acceleration of 8 units/s² every physics
 * step.
 */
using UnityEngine;

public class AddGravity : MonoBehaviour {
	
	private void FixedUpdate ()
	{
        if (!GetComponent<Rigidbody>().isKinematic)
        {
            GetComponent<Rigidbody>().AddForce(-Vector3.up * 8f, ForceMode.Acceleration);
        }
	}
}
