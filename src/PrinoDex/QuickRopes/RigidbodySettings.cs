/*
 * Serializable Rigidbody settings; when edited in the Inspector, mass stays at least 0.001, drags
 * stay non-negative and solverCount stays within 6 to 100.
 */
using System;
using UnityEngine;

namespace PrinoDex.QuickRopes
{
  [Serializable]
  public struct RigidbodySettings
  {
    [Min(0.001f)]
    public float mass;
    [Min(0.0f)]
    public float drag;
    [Min(0.0f)]
    public float angularDrag;
    public bool useGravity;
    public bool isKinematic;
    public RigidbodyInterpolation interpolate;
    public CollisionDetectionMode collisionDetection;
    [SerializeField]
    public RigidbodyConstraints constraints;
    [Range(6f, 100f)]
    public int solverCount;
  }
}
