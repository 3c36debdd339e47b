/*
 * Serializable per-surface settings that pair a physic material with tire marks, a particle
 * emitter, a surface type, grip and drag.
 */
using UnityEngine;

namespace EVP
{
	[System.Serializable]
	public class GroundMaterial 
	{
		public enum SurfaceType
		{
			Hard,
			Soft
		}

		public PhysicMaterial physicMaterial;
		public TireMarksRenderer marksRenderer;
		public TireParticleEmitter particleEmitter;
		public SurfaceType surfaceType;

		public float grip = 1.0f;
		public float drag = 0.1f;
	}
}
