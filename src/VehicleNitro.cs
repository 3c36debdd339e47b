/*
 * Pushes the Rigidbody forward while it is below maxVelocity. Impulse mode adds value as an
 * instant speed change on each key press. Acceleration mode adds it continuously while the key is
 * held.
 */
using UnityEngine;

public class VehicleNitro : MonoBehaviour
{
	public enum Mode
	{
		Acceleration,
		Impulse
	}

	public Mode mode;
	private Rigidbody m_rigidbody;

	public float value = 10.0f;
	public float maxVelocity = 50.0f;
	public KeyCode key = KeyCode.N;

	void OnEnable()
	{
		m_rigidbody = GetComponent<Rigidbody> ();
	}
	
	void Update()
	{
		if(mode == Mode.Impulse && Input.GetKeyDown(key))
		{
			if(m_rigidbody.velocity.magnitude < maxVelocity)
			{
				m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.VelocityChange);
			}
		}
	}

	/// <summary>
	/// The continuous force is applied in FixedUpdate, so it scales with physics steps rather than
	/// frame rate.
	/// </summary>
	void FixedUpdate()
	{
		if(mode == Mode.Acceleration && Input.GetKey(key))
		{
			if(m_rigidbody.velocity.magnitude < maxVelocity)
			{
				m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.Acceleration);		
			}
		}
	}
}
