// Engine stand-in (not Unity): immediate-mode GUI without drawing. Each frame it records the text (or,
// without text, the image name) of every label and button, and a button or toggle reports a click
// that the host asked for by the control's text or by its control name; a scroll view ended without being
// begun throws. Gizmos record the spheres.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public RectOffset padding = new RectOffset(0, 0, 0, 0);
		public RectOffset margin = new RectOffset(0, 0, 0, 0);
	}

	public class GUISkin
	{
		public Font font;
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle textArea = new GUIStyle();
		public GUIStyle textField = new GUIStyle();
		public GUIStyle toggle = new GUIStyle();
		public GUIStyle window = new GUIStyle();
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
		public string tooltip;

		public GUIContent(string text) : this(text, null, string.Empty)
		{
		}

		public GUIContent(string text, Texture image, string tooltip)
		{
			this.text = text;
			this.image = image;
			this.tooltip = tooltip;
		}
	}

	public class GUILayoutOption
	{
	}

	public class GUI
	{
		public delegate void WindowFunction(int id);

		private static GUISkin defaultSkin = new GUISkin();
		private static string nextControlName;
		private static string focusedControl = string.Empty;
		private static string click;

		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>Stand-in-only: what the labels and buttons of this frame showed.</summary>
		public static readonly List<string> drawn = new List<string>();

		/// <summary>Setting null brings back the default skin.</summary>
		public static GUISkin skin
		{
			get { return defaultSkin; }
			set { defaultSkin = value ?? new GUISkin(); }
		}

		/// <summary>Stand-in-only: the next frame clicks the first button or toggle with this text or control name.</summary>
		public static void Click(string textOrControlName)
		{
			click = textOrControlName;
		}

		public static bool Button(Rect position, string text)
		{
			return Pressed(text, null);
		}

		public static void Label(Rect position, string text)
		{
			Shown(text, null);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text)
		{
			func(id);
			return clientRect;
		}

		public static void SetNextControlName(string name)
		{
			nextControlName = name;
		}

		public static string GetNameOfFocusedControl()
		{
			return focusedControl;
		}

		public static void FocusControl(string name)
		{
			focusedControl = name ?? string.Empty;
		}

		internal static string Shown(string text, Texture image)
		{
			string name = nextControlName;
			nextControlName = null;
			if (!string.IsNullOrEmpty(text))
			{
				drawn.Add(text);
			}
			else if (image != null)
			{
				drawn.Add(image.name);
			}
			return name;
		}

		internal static bool Pressed(string text, Texture image)
		{
			string name = Shown(text, image);
			if (click != null && (click == text || click == name))
			{
				click = null;
				return true;
			}
			return false;
		}

		internal static void BeginFrame()
		{
			GUILayout.scrollViews = 0;
			drawn.Clear();
			nextControlName = null;
		}

		internal static void EndFrame()
		{
			click = null;
		}

		internal static void Reset()
		{
			defaultSkin = new GUISkin();
			matrix = Matrix4x4.identity;
			focusedControl = string.Empty;
			click = null;
			drawn.Clear();
		}
	}

	public class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text, null); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Pressed(content.text, content.image); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Pressed(text, null) ? !value : value; }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Shown(text, null); }
		public static void Label(Texture image, params GUILayoutOption[] options) { GUI.Shown(null, image); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Shown(content.text, content.image); }

		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		/// <summary>Scroll views begun and not yet ended; a frame starts with none.</summary>
		internal static int scrollViews;

		public static Vector2 BeginScrollView(Vector2 scrollPosition) { scrollViews++; return scrollPosition; }

		/// <summary>Ending a scroll view that was not begun throws, as the engine's layout stack does.</summary>
		public static void EndScrollView()
		{
			if (scrollViews == 0)
			{
				throw new System.InvalidOperationException("EndScrollView without BeginScrollView");
			}
			scrollViews--;
		}
	}

	public static class Gizmos
	{
		/// <summary>Stand-in-only: the centres of the spheres drawn since Host.DrawGizmos began.</summary>
		public static readonly List<Vector3> spheres = new List<Vector3>();

		public static Color color;

		public static void DrawSphere(Vector3 center, float radius) { spheres.Add(center); }
		public static void DrawWireSphere(Vector3 center, float radius) { spheres.Add(center); }
	}
}
