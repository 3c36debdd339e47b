/*
 * Inspector-set camera settings for one vehicle: look-at and driver-view transforms, plus view
 * distance, height, damping and minimum values.
 */
using UnityEngine;

namespace EVP
{
    public class VehicleViewConfig : MonoBehaviour
    {
        public Transform    lookAtPoint;
        public Transform    driverView;

        public float        viewDistance    = 10f;
        public float        viewHeight      = 3.5f;
        public float        viewMinHeight;
        public float        viewDamping     = 3f;
        public float        viewMinDistance = 3.8f;
    }
}
