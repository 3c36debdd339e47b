using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class Fix3dTextCS : MonoBehaviour {
	// Use this for initialization

	public string text;
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	


	/// <summary>
	/// Shapes the text once at start; later edits to text are not reapplied.
	/// </summary>
	void Start () {
		gameObject.GetComponent<TextMesh>().text = ArabicFixer.Fix(text,tashkeel,hinduNumbers);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
