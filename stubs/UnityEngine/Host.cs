// Stand-in for the Unity engine: the host API (frame loop, input feed, screen listing) and the application, time and device values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public interface IScreenItem
	{
		bool screenVisible { get; }
		string screenKind { get; }
		string screenText { get; }
		Rect screenRect { get; }
	}

	public static partial class EngineHost
	{
		internal const float kFrameTime = 1f / 30f;
		internal static float s_fTime;
		internal static int s_nFrame;
		static List<Action> s_listPost = new List<Action>();
		static Queue<Touch?> s_queueTouch = new Queue<Touch?>();
		static Queue<KeyCode> s_queueKey = new Queue<KeyCode>();
		internal static Touch? s_xTouch;
		internal static Vector3 s_vMouse;
		internal static KeyCode s_eKey = KeyCode.None;

		public static Action<string> Log = Console.WriteLine;


		public static void Frame()
		{
			s_nFrame++;
			s_fTime += kFrameTime;
			s_xTouch = s_queueTouch.Count > 0 ? s_queueTouch.Dequeue() : null;
			s_eKey = s_queueKey.Count > 0 ? s_queueKey.Dequeue() : KeyCode.None;
			if (s_xTouch.HasValue)
			{
				s_vMouse = s_xTouch.Value.position;
				if (s_xTouch.Value.phase == TouchPhase.Began) GUI.FocusAt(s_xTouch.Value.position);
			}
			Action[] arrPost;
			lock (s_listPost)
			{
				arrPost = s_listPost.ToArray();
				s_listPost.Clear();
			}
			foreach (Action a in arrPost)
			{
				try { a(); }
				catch (Exception ex) { Debug.LogException(ex); }
			}
			RunFrameCallbacks();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Tap(float x, float y)
		{
			s_queueTouch.Enqueue(MakeTouch(TouchPhase.Began, x, y));
			s_queueTouch.Enqueue(MakeTouch(TouchPhase.Ended, x, y));
		}

		public static void Drag(float x1, float y1, float x2, float y2)
		{
			const int kSteps = 6;
			s_queueTouch.Enqueue(MakeTouch(TouchPhase.Began, x1, y1));
			float dx = (x2 - x1) / kSteps, dy = (y2 - y1) / kSteps;
			for (int i = 1; i <= kSteps; i++) s_queueTouch.Enqueue(MakeTouch(TouchPhase.Moved, x1 + dx * i, y1 + dy * i));
			s_queueTouch.Enqueue(MakeTouch(TouchPhase.Ended, x2, y2));
		}

		static Touch MakeTouch(TouchPhase e, float x, float y)
		{
			Touch t = new Touch();
			t.phase = e;
			t.position = new Vector2(x, y);
			return t;
		}

		public static void Type(string text) { GUI.TypeText(text); }

		public static void Key(KeyCode key) { s_queueKey.Enqueue(key); }

		public static void Post(Action a)
		{
			lock (s_listPost) s_listPost.Add(a);
		}

		public static string Screen()
		{
			List<KeyValuePair<float, IScreenItem>> list = new List<KeyValuePair<float, IScreenItem>>();
			foreach (GameObject go in AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_listComponent)
				{
					IScreenItem item = c as IScreenItem;
					if (item == null || c.m_bDestroyed) continue;
					if (c is Behaviour && !((Behaviour)c).enabled) continue;
					if (!item.screenVisible) continue;
					list.Add(new KeyValuePair<float, IScreenItem>(go.transform.position.z, item));
				}
			}
			List<KeyValuePair<float, IScreenItem>> sorted = new List<KeyValuePair<float, IScreenItem>>(list);
			sorted.Sort((a, b) => b.Key != a.Key ? b.Key.CompareTo(a.Key) : list.IndexOf(a).CompareTo(list.IndexOf(b)));
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<float, IScreenItem> kv in sorted) Line(sb, kv.Value.screenKind, kv.Value.screenText, kv.Value.screenRect);
			foreach (GUI.Field f in GUI.s_listShown) Line(sb, "field", f.m_strShown, new Rect(f.m_tRect.x, 1080f - f.m_tRect.y - f.m_tRect.height, f.m_tRect.width, f.m_tRect.height));
			return sb.ToString().TrimEnd('\n');
		}

		static void Line(StringBuilder sb, string kind, string text, Rect r)
		{
			text = (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n");
			sb.Append(kind).Append(" \"").Append(text).Append("\" ");
			sb.Append(string.Format(CultureInfo.InvariantCulture, "{0:0} {1:0} {2:0} {3:0}\n", r.x, r.y, r.width, r.height));
		}

		public static void Reset()
		{
			ResetCore();
			lock (s_listPost) s_listPost.Clear();
			s_queueTouch.Clear();
			s_queueKey.Clear();
			s_xTouch = null;
			s_eKey = KeyCode.None;
			s_vMouse = Vector3.zero;
			s_fTime = 0;
			s_nFrame = 0;
			GUI.ResetState();
			Resources.s_dicCache.Clear();
			Social.Active = null;
		}

		internal static void Write(string s)
		{
			Action<string> a = Log;
			if (a != null) a(s);
		}
	}

	public static class Debug
	{
		static string Str(object o) { return o == null ? "Null" : o.ToString(); }
		public static void Log(object message) { EngineHost.Write(Str(message)); }
		public static void LogError(object message) { EngineHost.Write("[error] " + Str(message)); }
		public static void LogException(Exception ex) { EngineHost.Write("[error] " + ex); }
	}

	public static class Time
	{
		/// <summary>
		/// Advances a fixed 1/30 s per EngineHost.Frame, unlike Unity, where it follows real
		/// elapsed time.
		/// </summary>
		public static float time { get { return EngineHost.s_fTime; } }
	}

	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }
	public enum DeviceType { Handheld }
	public enum FullScreenMovieControlMode { Hidden }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application
	{
		/// <summary>
		/// Always Android here, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Taken from GAME_PERSISTENT_DATA_PATH or a folder beside the binaries, and created on
		/// each read, unlike Unity's per-platform path.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string s = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(s)) s = Path.Combine(AppContext.BaseDirectory, "PersistentData");
				Directory.CreateDirectory(s);
				return s;
			}
		}
		/// <summary>
		/// OpenURL and Quit only write a log line here, unlike Unity, which opens the URL or quits
		/// the player.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Write("[OpenURL] " + url); }
		public static void Quit() { EngineHost.Write("[Quit]"); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1920 by 1080 screen, unlike Unity, which reports the actual resolution.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
	}

	public static class Handheld
	{
		public static void Vibrate() { EngineHost.Write("[Vibrate]"); }
		/// <summary>
		/// Returns true without playing anything, unlike Unity, which plays the movie.
		/// </summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return true; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
