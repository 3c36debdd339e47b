/*
 * Switches a kinematic rigidbody to dynamic physics when it collides with anything on layer 8.
 */
using UnityEngine;

public class BeginKine : MonoBehaviour {

    void OnCollisionEnter(Collision check){
        if (check.gameObject.layer == 8)
        {
            if (GetComponent<Rigidbody>().isKinematic)
            {
                GetComponent<Rigidbody>().isKinematic = false;
            }
        }
    }
}
