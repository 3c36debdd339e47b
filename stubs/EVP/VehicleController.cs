// Stand-in for the Edy's Vehicle Physics (EVP) VehicleController: only the steering angles that
// the game's scripts read; it drives nothing.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float maxSteerAngle = 35.0f;
        public float steerAngle;
    }
}
