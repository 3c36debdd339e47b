/*
 * While Config.refreshObjectQuality is set, shows thisGameobject when the Player is more than 1250
 * units from the origin on x or z, and hides it inside that square.
 */
using UnityEngine;

public class ManageLimit : MonoBehaviour {

	public GameObject thisGameobject;
	bool isActive;
	
	private Transform player;

	void Start () {
	
		player=GameObject.Find("Player").transform;
		// Starting true means the first in-range frame switches the object off.
		isActive=true;
	}
	
	void Update () {
	
        if(!Config.refreshObjectQuality){
            return;
        }
		bool isBeyondLimit;
		if(Mathf.Abs(player.position.x)>1250 || Mathf.Abs(player.position.z)>1250)isBeyondLimit=true;
		else isBeyondLimit=false;
		
		if(!isActive && isBeyondLimit){
			isActive=true;
			thisGameobject.SetActive(true);
		}
		else if(isActive && !isBeyondLimit){
			isActive=false;
			thisGameobject.SetActive(false);
		}
	}
}
