// Stand-in for the engine: immediate-mode GUI that draws nothing but records each item and answers clicks.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class GUI
	{
		private static Color s_color = Color.white;
		private static Matrix4x4 s_matrix = Matrix4x4.identity;
		private static GUISkin s_skin;
		private static GUISkin s_defaultSkin;

		// Enclosing groups, outermost first, as rectangles in unmatrixed GUI space (offsets already summed).
		private static readonly List<Rect> s_groups = new List<Rect>();
		private static string s_nextControlName;
		private static string s_focusedControl;
		private static int s_autoControlCount;

		public static Color color
		{
			get { return s_color; }
			set { s_color = value; }
		}

		public static Matrix4x4 matrix
		{
			get { return s_matrix; }
			set { s_matrix = value; }
		}

		/// <summary>Setting null restores the default skin, as in the engine.</summary>
		public static GUISkin skin
		{
			get
			{
				if (s_skin != null)
					return s_skin;
				if (s_defaultSkin == null)
				{
					s_defaultSkin = new GUISkin();
					s_defaultSkin.name = "GameSkin";
				}
				return s_defaultSkin;
			}
			set { s_skin = value; }
		}

		public static void BeginGroup(Rect position)
		{
			float ox = 0f, oy = 0f;
			GroupOffset(out ox, out oy);
			s_groups.Add(new Rect(position.x + ox, position.y + oy, position.width, position.height));
		}

		public static void EndGroup()
		{
			if (s_groups.Count > 0)
				s_groups.RemoveAt(s_groups.Count - 1);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, null);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			TakeControlName();
			Record("Button", text ?? "", position);
			return Input.GetMouseButtonUp(0) && MouseInside(position);
		}

		public static void Label(Rect position, string text)
		{
			Record("Label", text ?? "", position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("Label", text ?? "", position);
		}

		public static void Label(Rect position, Texture image, GUIStyle style)
		{
			Record("Label", image != null ? (image.name ?? "") : "", position);
		}

		public static void Box(Rect position, string text)
		{
			Record("Box", text ?? "", position);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Record("Box", text ?? "", position);
		}

		/// <summary>A null texture draws nothing (the engine logs an error).</summary>
		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null)
				return;
			Record("Texture", image.name ?? "", position);
		}

		public static string TextField(Rect position, string text, GUIStyle style)
		{
			return DoTextField(position, text, -1);
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			return DoTextField(position, text, maxLength);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			TakeControlName();
			float result = value;
			if (Input.GetMouseButton(0) && position.width > 0f)
			{
				float lx, ly;
				if (MouseLocal(out lx, out ly) && InRect(position, lx, ly))
				{
					float t = (lx - position.x) / position.width;
					if (t < 0f) t = 0f;
					if (t > 1f) t = 1f;
					result = leftValue + (rightValue - leftValue) * t;
				}
			}
			Record("Slider", result.ToString(CultureInfo.InvariantCulture), position);
			return result;
		}

		/// <summary>Names the next control (TextField, Button or HorizontalSlider) for FocusControl.</summary>
		public static void SetNextControlName(string name)
		{
			s_nextControlName = name;
		}

		/// <summary>Gives keyboard focus to the control with this name (from this frame's next draw on).</summary>
		public static void FocusControl(string name)
		{
			s_focusedControl = name;
		}

		// ---------------------------------------------------------------- internals

		private static string DoTextField(Rect position, string text, int maxLength)
		{
			string controlName = TakeControlName();
			if (controlName == null)
				controlName = "#textfield" + (s_autoControlCount++).ToString(CultureInfo.InvariantCulture);

			string result = text ?? "";
			if (maxLength > 0 && result.Length > maxLength)
				result = result.Substring(0, maxLength);

			if (Input.GetMouseButtonDown(0) && MouseInside(position))
				s_focusedControl = controlName;

			if (s_focusedControl != null && s_focusedControl == controlName)
			{
				string typed = Input.inputString;
				if (!string.IsNullOrEmpty(typed))
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder(result);
					foreach (char c in typed)
					{
						if (c == '\b')
						{
							if (sb.Length > 0)
								sb.Length = sb.Length - 1;
						}
						else if (c < ' ' || c == '\u007f')
						{
							// Return, tab and other control characters do not edit a single-line field.
						}
						else if (maxLength <= 0 || sb.Length < maxLength)
						{
							sb.Append(c);
						}
					}
					result = sb.ToString();
				}
			}

			Record("TextField", result, position);
			return result;
		}

		private static string TakeControlName()
		{
			string n = s_nextControlName;
			s_nextControlName = null;
			return n;
		}

		internal static void GroupOffset(out float ox, out float oy)
		{
			if (s_groups.Count == 0)
			{
				ox = 0f;
				oy = 0f;
				return;
			}
			Rect g = s_groups[s_groups.Count - 1];
			ox = g.x;
			oy = g.y;
		}

		private static void Record(string kind, string text, Rect position)
		{
			Engine.GuiItem item = new Engine.GuiItem();
			item.Kind = kind;
			item.Text = text;
			item.Rect = ToScreen(position);
			item.Color = s_color;
			Engine.GuiRecord.Add(item);
		}

		// Group offsets, then GUI.matrix; the result is the axis-aligned box around the transformed corners.
		internal static Rect ToScreen(Rect r)
		{
			float ox, oy;
			GroupOffset(out ox, out oy);
			float x0 = r.x + ox, y0 = r.y + oy, x1 = x0 + r.width, y1 = y0 + r.height;
			Vector3 a = s_matrix.MultiplyPoint3x4(new Vector3(x0, y0, 0f));
			Vector3 b = s_matrix.MultiplyPoint3x4(new Vector3(x1, y0, 0f));
			Vector3 c = s_matrix.MultiplyPoint3x4(new Vector3(x0, y1, 0f));
			Vector3 d = s_matrix.MultiplyPoint3x4(new Vector3(x1, y1, 0f));
			float minX = System.Math.Min(System.Math.Min(a.x, b.x), System.Math.Min(c.x, d.x));
			float maxX = System.Math.Max(System.Math.Max(a.x, b.x), System.Math.Max(c.x, d.x));
			float minY = System.Math.Min(System.Math.Min(a.y, b.y), System.Math.Min(c.y, d.y));
			float maxY = System.Math.Max(System.Math.Max(a.y, b.y), System.Math.Max(c.y, d.y));
			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		// Mouse in the current group's coordinates (inverse GUI.matrix, minus the group offset); false when
		// the mouse is outside an enclosing group (groups clip their contents).
		private static bool MouseLocal(out float lx, out float ly)
		{
			Vector3 screen = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0f);
			Vector3 p = s_matrix.inverse.MultiplyPoint3x4(screen);
			for (int i = 0; i < s_groups.Count; i++)
			{
				if (!InRect(s_groups[i], p.x, p.y))
				{
					lx = 0f;
					ly = 0f;
					return false;
				}
			}
			float ox, oy;
			GroupOffset(out ox, out oy);
			lx = p.x - ox;
			ly = p.y - oy;
			return true;
		}

		private static bool MouseInside(Rect position)
		{
			float lx, ly;
			return MouseLocal(out lx, out ly) && InRect(position, lx, ly);
		}

		private static bool InRect(Rect r, float px, float py)
		{
			return px >= r.x && px < r.x + r.width && py >= r.y && py < r.y + r.height;
		}

		internal static void BeginFrame()
		{
			s_color = Color.white;
			s_matrix = Matrix4x4.identity;
			s_skin = null;
			s_groups.Clear();
			s_nextControlName = null;
			s_autoControlCount = 0;
		}

		internal static void EndFrame()
		{
			s_groups.Clear();
			s_nextControlName = null;
		}

		internal static void ResetState()
		{
			BeginFrame();
			s_focusedControl = null;
			s_defaultSkin = null;
		}
	}

	public class GUIUtility
	{
		/// <summary>Rotates everything drawn afterwards by angle degrees around pivot (GUI space of the current group).</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			float ox, oy;
			GUI.GroupOffset(out ox, out oy);
			Vector3 point = new Vector3(pivotPoint.x + ox, pivotPoint.y + oy, 0f);
			Matrix4x4 m = Matrix4x4.TRS(point, Quaternion.Euler(0f, 0f, angle), Vector3.one)
				* Matrix4x4.TRS(-point, Quaternion.identity, Vector3.one);
			GUI.matrix = m * GUI.matrix;
		}
	}

	public class GUIStyle
	{
		public string name = "";

		public GUIStyle()
		{
		}

		/// <summary>Measures text as 8 px per character (longest line) by 16 px per line.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			string text = content != null ? content.text : null;
			if (string.IsNullOrEmpty(text))
				return new Vector2(0f, 16f);
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				int len = line.TrimEnd('\r').Length;
				if (len > longest)
					longest = len;
			}
			return new Vector2(8f * longest, 16f * lines.Length);
		}
	}

	public class GUISkin : Object
	{
		private readonly Dictionary<string, GUIStyle> _styles = new Dictionary<string, GUIStyle>();

		/// <summary>Returns the style with this name, creating it on first use ("Box", "Button", "Label", ...).</summary>
		public GUIStyle GetStyle(string styleName)
		{
			string key = styleName ?? "";
			GUIStyle style;
			if (!_styles.TryGetValue(key, out style))
			{
				style = new GUIStyle();
				style.name = key;
				_styles[key] = style;
			}
			return style;
		}
	}

	public class GUIContent
	{
		public string text;

		public GUIContent()
		{
			text = "";
		}

		public GUIContent(string text)
		{
			this.text = text;
		}
	}
}
