using UnityEngine;

public class MyUnitySingleton : MonoBehaviour
{
	private static MyUnitySingleton instance;
	/// <summary>
	/// Null until the first instance's Awake has run.
	/// </summary>
	public static MyUnitySingleton Instance {
		get  {
			return instance;
		}
	}

	void Awake ()  {
		// Singleton / Destroyer - destroys the object if a new instance is made
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		// The first instance survives scene loads. Later duplicates destroy themselves, so
		// Instance stays on the first.
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
