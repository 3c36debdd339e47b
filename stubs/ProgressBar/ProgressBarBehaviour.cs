// Stand-in for the ProgressBar plug-in's ProgressBarBehaviour: a bar component that only keeps its
// value (a percentage, clamped to 0..100); nothing is drawn.
using UnityEngine;

namespace ProgressBar
{
    public class ProgressBarBehaviour : MonoBehaviour
    {
        float m_value;

        public float Value
        {
            get { return m_value; }
            set { m_value = value < 0f ? 0f : value > 100f ? 100f : value; }
        }
    }
}
