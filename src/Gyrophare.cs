/*
 * Pulses red, white and blue lens flare pairs as sine waves between 0 and MaxBright. White runs a
 * quarter cycle after red and blue half a cycle after it. SetActive switches the flares and this
 * component's Update on or off together.
 */
using UnityEngine;

public class Gyrophare : MonoBehaviour {

	public LensFlare blue;
	public LensFlare red;
	public LensFlare white;
	
	public LensFlare blue2;
	public LensFlare red2;
	public LensFlare white2;
	
	public bool isActive=false;
	float time;

	public float MaxBright=6f;

	void Awake () {
		time=0f;
	}
	
	public void SetActive(bool yes){
		isActive=yes;
		this.enabled = isActive;
		if(blue){
			blue.enabled=yes;
		}
		if(red){
			red.enabled=yes;
		}
		if(white){
			white.enabled=yes;
		}
		
		if(blue2){
			blue2.enabled=yes;
		}
		if(red2){
			red2.enabled=yes;
		}
		if(white2){
			white2.enabled=yes;
		}
	}

	void Update () {
		// The phase advances 15 radians per second, which is about 2.4 pulses each second.
		time+=Time.deltaTime*15f;
		float halfBright=MaxBright/2;
		// Shifts the sine into the range 0..MaxBright; with MaxBright 6 the brightness swings
		// between 0 and 6 around 3.
		float reductionBright=halfBright+halfBright*Mathf.Sin(time);
		if(red){red.brightness=reductionBright;}
		if(red2){red2.brightness=reductionBright;}
		
		reductionBright=halfBright+halfBright*Mathf.Sin(time+Mathf.PI/2);
		if(white){white.brightness=reductionBright;}
		if(white2){white2.brightness=reductionBright;}
		
		reductionBright=halfBright+halfBright*Mathf.Sin(time+Mathf.PI);
		if(blue){blue.brightness=reductionBright;}
		if(blue2){blue2.brightness=reductionBright;}
	}
}
