// Stand-in for the Edy's Vehicle Physics (EVP) TireMarksRenderer: an empty component; no tire
// marks are drawn.
using UnityEngine;

namespace EVP
{
    public class TireMarksRenderer : MonoBehaviour
    {
    }
}
