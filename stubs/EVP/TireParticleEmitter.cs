// Stand-in for the Edy's Vehicle Physics (EVP) TireParticleEmitter: an empty component; no tire
// smoke or dust is emitted.
using UnityEngine;

namespace EVP
{
    public class TireParticleEmitter : MonoBehaviour
    {
    }
}
