/*
 * Once, at start, shapes the text field with ArabicFixer and sets it on this object's GUIText.
 */
using UnityEngine;
using ArabicSupport;

public class FixGUITextCS : MonoBehaviour {
	public string text;

	public bool tashkeel = true;
	public bool hinduNumbers = true;

	void Start () {
		gameObject.GetComponent<GUIText>().text = ArabicFixer.Fix(text,tashkeel,hinduNumbers);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
