/*
 * Moves each child BeaconRing down by Speed units per second; when one drops below minY it is
 * lifted by maxY−minY, so the rings loop endlessly.
 */
using UnityEngine;

public class Beacon : MonoBehaviour {
	
	public float Speed=200;
	public float minY;
	public float maxY;
	
	private Vector3 pos=Vector3.zero;
	
	private BeaconRing[] allRing;
	
	
	// Use this for initialization
	void Start () {
		
		allRing=GetComponentsInChildren<BeaconRing>();
	}

	void Update () {
		for(int i=0;i<allRing.Length;i++){
		
			pos=allRing[i].transform.position;
			pos.y-=Time.deltaTime*Speed;
			if(pos.y<minY){
				pos.y+=(maxY-minY);
			}
			allRing[i].transform.position=pos;
		}
	}
}
