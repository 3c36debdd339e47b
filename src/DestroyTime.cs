/*
 * Destroys its game object timeDestroy seconds after it wakes, 3 by default.
 */
using UnityEngine;

public class DestroyTime : MonoBehaviour {
 public float timeDestroy=3f;
	
	void Awake () {
		Destroy(gameObject,timeDestroy);
	}
}
