// Stand-in for Unity's immediate-mode GUI. Nothing is drawn: each label, texture and button of the
// frame is recorded in Host.Gui with its rect and text, and GUI.Button is true when the host clicked
// inside its rect that frame. Sizes are a plain estimate from the text and font size.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Styles and skins carry only names, sizes and colours; GUI.skin falls back to a default skin,
	/// and BeginFrame resets the matrix and colour each frame before OnGUI runs.
	/// </summary>
	public class RectOffset
	{
		public int left, right, top, bottom;
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}

	public class GUIStyleState { public Color textColor = new Color(0, 0, 0); }

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();

		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content.text ?? string.Empty).Split('\n');
			float size = fontSize > 0 ? fontSize : 13;
			return new Vector2(lines.Max(l => l.Length) * size * 0.6f + padding.horizontal, lines.Length * size * 1.2f + padding.vertical);
		}

		// A style named by a string is looked up in the current skin, as in Unity.
		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };
		readonly List<GUIStyle> customStyles;

		public GUISkin() : this(new string[0]) { }
		internal GUISkin(IEnumerable<string> styleNames) { customStyles = styleNames.Select(n => new GUIStyle { name = n }).ToList(); }

		public GUIStyle GetStyle(string styleName)
		{
			if (styleName == "label") return label;
			if (styleName == "button") return button;
			return customStyles.FirstOrDefault(s => s.name == styleName);
		}
	}

	public static class GUI
	{
		static GUISkin defaultSkin = new GUISkin();
		static GUISkin current;
		public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }
		public static int depth;
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		internal static void Reset() { defaultSkin = new GUISkin(); current = null; depth = 0; color = Color.white; matrix = Matrix4x4.identity; }
		internal static void BeginFrame() { matrix = Matrix4x4.identity; color = Color.white; }

		static void Record(string kind, Rect rect, string text, Texture texture, GUIStyle style)
		{
			Host.Gui.Add(new Host.Drawn { kind = kind, rect = rect, text = text, texture = texture, style = style != null ? style.name : null });
		}

		public static void Label(Rect position, string text) { Record("Label", position, text, null, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null, style); }

		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		/// <summary>
		/// This button is true on the frame the mouse goes down, with the point not mapped through
		/// GUI.matrix; Unity's is true on release over it and applies the matrix.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, text, null, style);
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, image, null); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) { Record("Texture", position, null, image, null); Host.Gui[Host.Gui.Count - 1].texCoords = texCoords; }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
