// Stand-in for the Unity engine: immediate-mode GUI (skins, styles, text and password fields, keyboard focus).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle { Bold }
	public enum TextAnchor { MiddleLeft, LowerLeft }
	public enum TextAlignment { Left, Center, Right }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public RectOffset margin;
		public GUIStyleState normal;
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle textField = new GUIStyle();
	}

	public static class GUI
	{
		internal class Field
		{
			public string m_strKey;
			public Rect m_tRect;
			public string m_strShown;
		}

		static GUISkin s_xDefaultSkin;
		static GUISkin s_xSkin;
		public static Color backgroundColor = Color.white;
		static List<Field> s_listDrawing = new List<Field>();
		internal static List<Field> s_listShown = new List<Field>();
		internal static string s_strFocus;
		static string s_strTyped;
		static string s_strOwner;
		static int s_nIndex;

		public static GUISkin skin
		{
			get
			{
				if (s_xSkin == null)
				{
					if (s_xDefaultSkin == null) s_xDefaultSkin = new GUISkin { name = "GameSkin" };
					s_xSkin = s_xDefaultSkin;
				}
				return s_xSkin;
			}
			set { s_xSkin = value; }
		}

		internal static void BeginFrame() { s_listDrawing.Clear(); }
		internal static void BeginBehaviour(Behaviour b)
		{
			s_strOwner = b.GetInstanceID() + ":";
			s_nIndex = 0;
			backgroundColor = Color.white;
			s_xSkin = null;
		}
		internal static void EndFrame()
		{
			s_listShown = new List<Field>(s_listDrawing);
			s_strTyped = null;
		}
		internal static void ResetState()
		{
			s_listDrawing.Clear();
			s_listShown.Clear();
			s_strFocus = s_strTyped = null;
			s_xSkin = null;
			backgroundColor = Color.white;
		}
		internal static void FocusAt(Vector2 p)
		{
			Vector2 g = new Vector2(p.x, 1080f - p.y);
			s_strFocus = null;
			foreach (Field f in s_listShown) if (f.m_tRect.Contains(g)) s_strFocus = f.m_strKey;
		}
		internal static void TypeText(string text)
		{
			if (s_strFocus != null) s_strTyped = (s_strTyped ?? "") + text;
		}

		static string DoField(Rect position, string text, char mask, bool bPassword)
		{
			Field f = new Field();
			f.m_strKey = s_strOwner + (s_nIndex++);
			f.m_tRect = position;
			text = text ?? "";
			if (f.m_strKey == s_strFocus && s_strTyped != null)
			{
				foreach (char ch in s_strTyped)
				{
					if (ch == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
					else text += ch;
				}
				s_strTyped = null;
			}
			f.m_strShown = bPassword ? new string(mask, text.Length) : text;
			s_listDrawing.Add(f);
			return text;
		}

		public static string TextField(Rect position, string text) { return DoField(position, text, ' ', false); }
		/// <summary>
		/// The style argument is ignored here, unlike Unity, which draws the field with the given
		/// GUIStyle.
		/// </summary>
		public static string TextField(Rect position, string text, GUIStyle style) { return DoField(position, text, ' ', false); }
		public static string PasswordField(Rect position, string password, char maskChar) { return DoField(position, password, maskChar, true); }
	}

	/// <summary>
	/// keyboardControl below gives only 0 or 1 here, unlike Unity, which returns the control ID of
	/// the focused control.
	/// </summary>
	public static class GUIUtility
	{
		// A tapped text field holds the keyboard focus until a tap lands outside every field.
		public static int keyboardControl { get { return GUI.s_strFocus == null ? 0 : 1; } }
	}
}
