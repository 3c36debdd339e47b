/*
 * Shows the mesh object, the billboard object, or neither. currentState remembers the last choice,
 * so repeating a call changes nothing.
 */
using UnityEngine;

public class BillboardOne : MonoBehaviour {

	public GameObject theMesh;
	public GameObject theBB;
	
	/// <summary>
	/// -1 matches none of the three modes, so the first call always applies its SetActive changes.
	/// </summary>
	private int currentState=-1;
	
	public void SetMESH(){
		if(currentState==0){return;}
		currentState=0;
		theMesh.SetActive(true);
		theBB.SetActive(false);
	}

	public void SetBB(){
		if(currentState==1){return;}
		currentState=1;
		theMesh.SetActive(false);
		theBB.SetActive(true);
	}
	
	public void SetNO(){
		if(currentState==2){return;}
		currentState=2;
		theMesh.SetActive(false);
		theBB.SetActive(false);
	}
}
