/*
 * Blinks the material to colorWarn for 1 s and to white for 0.6 s while isWarning holds, with
 * Warn1 rescheduling itself through Invoke.
 */
using UnityEngine;

public class Clignote : MonoBehaviour {
	
	public Color colorWarn;
	
	public bool isWarning=true;
	private Renderer myRenderer;
	
	private bool trigger;
	
	void Start () {
		trigger=false;
		myRenderer=GetComponent<Renderer>();
		if(isWarning)Warn1();
	}

	void Warn1(){
		if(!isWarning){
		
			return;
		}
		trigger=!trigger;
		if(trigger){
			changeColor(colorWarn);
			Invoke("Warn1",1f);
		}
		else{
			changeColor(Color.white);
			Invoke("Warn1",0.6f);
		}
	}
	
	public void setWarning(bool iswarn){
		isWarning=iswarn;
		if(isWarning){
			// Cancels the pending Warn1 so the restart does not run a second blink chain beside
			// the first.
			CancelInvoke();
			Warn1();
		}
		else{
			changeColor(Color.white);
		}
	}
	
	void changeColor(Color colorTmp){

		myRenderer.material.color =colorTmp;
	}
}
