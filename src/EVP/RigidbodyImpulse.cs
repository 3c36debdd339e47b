/*
 * Pressing the key adds a one-off velocity change to the attached Rigidbody.
 */
using UnityEngine;

namespace EVP
{
	[RequireComponent (typeof (Rigidbody))]
	public class RigidbodyImpulse : MonoBehaviour 
	{
		private Rigidbody m_rigidbody;

		public float velocity = 6.0f;
		public Vector3 direction = Vector3.up;
		public KeyCode key = KeyCode.E;

		void OnEnable()
		{
			m_rigidbody = GetComponent <Rigidbody> ();
		}

		void Update()
		{
			if(Input.GetKeyDown(key))
			{
				// Because the direction is normalized, velocity is the exact speed added; by
				// default that is 6 upward.
				m_rigidbody.AddForce(direction.normalized * velocity, ForceMode.VelocityChange);
			}
		}
	}
}
