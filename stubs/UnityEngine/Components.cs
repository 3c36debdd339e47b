// Stand-in for Unity's built-in components and assets, with state only as the game's scripts use
// it: sound, a rigid body that moves by its velocity each fixed step (no gravity, no collisions),
// colliders and collisions as data, renderers with their own material, textures, legacy GUI
// elements, lens flares, cameras and terrains. Nothing is drawn or heard.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only Rigidbody acts: AddForce turns each ForceMode into a velocity change, skipped for
	/// kinematic bodies, and Host calls Integrate after each FixedUpdate pass; Renderer.material
	/// copies sharedMaterial on first read.
	/// </summary>
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredShading = 3 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float time;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop in this stub, while Unity's turns false when a clip that
		/// does not loop reaches its end; time never advances here.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; time = 0f; }
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }

		internal void Integrate(float dt)
		{
			if (isKinematic) return;
			transform.position += velocity * dt;
			if (angularVelocity.sqrMagnitude > 0f)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class PhysicMaterial : Object { }

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}

	// What Unity hands to OnCollisionEnter: the other object and the speed of the impact.
	public class Collision
	{
		public Collision(Collider other, Vector3 relativeVelocity) { collider = other; this.relativeVelocity = relativeVelocity; }
		public Collider collider { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; name = source.name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material own;
		// Each renderer gets its own instance on first use, as in Unity.
		public Material material
		{
			get { return own ?? (own = sharedMaterial != null ? new Material(sharedMaterial) : new Material()); }
			set { own = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	// A blank texture: pixels are only what SetPixel wrote (missing art is a blank placeholder).
	public class Texture2D : Texture
	{
		readonly Color[] pixels;
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		/// <summary>
		/// GetPixel here always clamps out-of-range coordinates to the edge, unlike Unity, which
		/// clamps or repeats them by the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
	}

	public class Sprite : Object { }
	public class Font : Object { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class TextMesh : Component { public string text; }
	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement { public string text; }

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class LensFlare : Behaviour { public float brightness = 1f; }
	public class ParticleEmitter : Component { public bool emit = true; }

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;

		// The enabled camera tagged MainCamera, or named "Main Camera".
		public static Camera main
		{
			get
			{
				return Host.LiveObjects().Where(g => g.activeInHierarchy && (g.CompareTag("MainCamera") || g.name == "Main Camera"))
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public class Terrain : Behaviour
	{
		public float heightmapPixelError = 5f;
		public float basemapDistance = 1000f;
		public float treeDistance = 5000f;
		public float treeBillboardDistance = 50f;
		public float treeCrossFadeLength = 5f;
		public float detailObjectDensity = 1f;
		public float detailObjectDistance = 80f;
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class MinAttribute : Attribute { public MinAttribute(float min) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
