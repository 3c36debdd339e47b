using UnityEngine;
using ArabicSupport;

public class SetArabicTextExample : MonoBehaviour {
	public string text;
	public bool tash;

	// Use this for initialization
	void Start () {
		// Shaped once at start, with tashkeel as the tash field says and Hindu digits enabled.
		gameObject.GetComponent<GUIText>().text = ArabicFixer.Fix(text, tash, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
