/*
 * Drives a projectile along its forward axis by setting the Rigidbody velocity every physics step,
 * speeding up by forceZ per second until it passes MAX_VITESSE. When isTeteChercheuse is set, it
 * also turns toward currentTarget using Param2Point. It explodes by spawning rocketExplosion and
 * destroying itself on any collision, on a trigger in layer 12 or 23, or when Life runs out.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {
	
	Transform thisTransform;
	Rigidbody thisRigidbody;
	float vitesseZ;
	public Transform rocketExplosion;
	
	public bool isTeteChercheuse = false;
	public Transform currentTarget;
	
	Param2Point myParam2Point;
	
	float forceZ = 30;
	public float MAX_VITESSE=30;
	public float VitesseChercheuseY = 0.08f;
	public float VitesseChercheuseX = 0.08f;
	public float Life=4;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		
		thisRigidbody = GetComponent<Rigidbody>();
		
		myParam2Point = new Param2Point();
	}
	
	void FixedUpdate () {
		
		if (isTeteChercheuse){
	        // With homing on, currentTarget must be assigned, because its position is read every
	        // step.
	        myParam2Point.calculParam(thisTransform.position, currentTarget.position, thisTransform.eulerAngles.y);
	
			
			// A ±1 degree dead band stops the yaw from flipping back and forth. The turn rate
			// grows with speed: at vitesseZ 30 with 0.02 s steps, the rocket yaws 0.08 × 0.02 × 30
			// = 0.048 degrees per step.
			if (myParam2Point.angleXZ > 1){
				thisTransform.Rotate(new Vector3(0,VitesseChercheuseY*Time.fixedDeltaTime*vitesseZ,0));
			}
			else if(myParam2Point.angleXZ < -1){
				thisTransform.Rotate(new Vector3(0,-VitesseChercheuseY*Time.fixedDeltaTime*vitesseZ,0));
			}
			
			float angleX = GarnonoUtils.Angle180(thisTransform.eulerAngles.x);
			// Pitch has no dead band, so the rocket always tilts one way or the other.
			if (angleX - myParam2Point.angleXY > 0){
				thisTransform.Rotate(new Vector3(-VitesseChercheuseX*Time.fixedDeltaTime*vitesseZ,0,0));
			}
			else{
				thisTransform.Rotate(new Vector3(VitesseChercheuseX*Time.fixedDeltaTime*vitesseZ,0,0));
			}
		}
		
		
		// Starting from 0, a forceZ of 30 reaches 30 after about one second. The last step can
		// overshoot the cap by up to one increment.
		if (vitesseZ < MAX_VITESSE){
			vitesseZ += forceZ*Time.fixedDeltaTime;
		}
		
		Vector3 vitesse = thisTransform.forward * vitesseZ;
		

		thisRigidbody.velocity = vitesse;
		Life-=Time.fixedDeltaTime;
		
		if (Life<=0){
			Instantiate(rocketExplosion, thisTransform.position, Quaternion.identity);	
			Destroy(gameObject);		
		}
	}
	
	void OnCollisionEnter (Collision check){	
		Instantiate(rocketExplosion, thisTransform.position, Quaternion.identity);	
		Destroy(gameObject);	
	}
	
	void OnTriggerEnter (Collider check){
		if (check.gameObject.layer == 12 || check.gameObject.layer == 23){
			Instantiate(rocketExplosion, thisTransform.position, Quaternion.identity);	
			Destroy(gameObject);	
		}
	}
	
	public void SetInit(float initSpeed){
		vitesseZ = initSpeed;
		// The cap rises by the starting speed, for example 30 + 20 = 50, so the rocket still gains
		// the same margin. Start leaves vitesseZ untouched, so calling this right after
		// Instantiate works.
		MAX_VITESSE += initSpeed;
	}
}
