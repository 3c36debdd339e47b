/*
 * Turns an optional steering wheel about its local Z axis to follow the sibling
 * VehicleController's steer angle.
 */
using UnityEngine;

namespace EVP
{
    [RequireComponent(typeof(VehicleController))]
    public class VehicleVisuals : MonoBehaviour
    {
        [Header("Steering wheel")]
        public Transform steeringWheel;
        public float degreesOfRotation = 420.0f;

        VehicleController m_vehicle;

        void OnEnable()
        {
            m_vehicle = GetComponent<VehicleController>();
        }
        
        void Update()
        {
            if (steeringWheel != null)
            {
                var steeringWheelAngle = steeringWheel.localEulerAngles;
                // At full lock the wheel turns half of degreesOfRotation, with the sign flipped: a
                // steerAngle equal to maxSteerAngle with 420 gives -210.
                steeringWheelAngle.z = -0.5f * degreesOfRotation *
                                       m_vehicle.steerAngle / m_vehicle.maxSteerAngle;

                steeringWheel.localEulerAngles = steeringWheelAngle;
            }
        }
    }
}
