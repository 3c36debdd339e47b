using UnityEngine;

public class Siren : MonoBehaviour {

	public AudioClip[] a;

	void Start () {
		GetComponent<AudioSource>().volume = 0.47f;
	}

	public void Play()
	{
		// Each Play picks a clip index with GarnonoUtils.nbRandom over a's length, then restarts
		// the source.
		GetComponent<AudioSource>().clip = a [GarnonoUtils.nbRandom (a.Length)];
		GetComponent<AudioSource>().Play ();
	}

	public void Stop()
	{
		GetComponent<AudioSource>().Stop ();
	}
}
