// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events), EventSystem
// (UnityEngine.EventSystems) and SceneManagement: the components keep the state the scripts set,
// and a button's onClick runs its listeners when the host invokes it.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		/// <summary>
		/// Only listeners added in code run here; Unity's UnityEvent also calls those set in the
		/// Inspector.
		/// </summary>
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject;
		void OnEnable() { current = this; }
	}
}

namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class CanvasRenderer : Component { }

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public Font font;
		public int fontSize = 14;
		public TextAnchor alignment;
		public bool resizeTextForBestFit;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier;
	}

	public class Selectable : Behaviour
	{
		public ColorBlock colors;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		/// <summary>
		/// Setting isOn raises no onValueChanged here, unlike Unity's Toggle.
		/// </summary>
		public bool isOn;
	}
}
