// Stand-in for the Unity engine: assets (Resources, text, textures, materials, fonts, audio, bundles, WWW) and the text/mesh/camera components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

#pragma warning disable SYSLIB0014
namespace UnityEngine
{
	public static class Resources
	{
		internal static Dictionary<string, Object> s_dicCache = new Dictionary<string, Object>();

		public static Object Load(string path) { return LoadText(path); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		/// <summary>
		/// Any other type that is missing yields a cached placeholder, where Unity returns null for
		/// a missing asset.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object)) return LoadText(path);
			string key = systemTypeInstance.FullName + ":" + path;
			Object o;
			if (!s_dicCache.TryGetValue(key, out o) || o == null) s_dicCache[key] = o = Placeholder(Path.GetFileName(path), systemTypeInstance);
			return o;
		}

		static TextAsset LoadText(string path)
		{
			foreach (string ext in new string[] { ".txt", ".json", ".bytes" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
				{
					TextAsset t = new TextAsset(File.ReadAllBytes(file));
					t.name = Path.GetFileName(path);
					return t;
				}
			}
			return null;
		}

		internal static Object Placeholder(string name, Type t)
		{
			if (t == typeof(GameObject)) return new GameObject(name, true);
			if (typeof(Component).IsAssignableFrom(t)) return new GameObject(name, true).AddComponent(t);
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}
	}

	public class TextAsset : Object
	{
		byte[] m_arrBytes;
		internal TextAsset(byte[] bytes) { m_arrBytes = bytes; }
		public string text
		{
			get
			{
				int n = m_arrBytes.Length >= 3 && m_arrBytes[0] == 0xEF && m_arrBytes[1] == 0xBB && m_arrBytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_arrBytes, n, m_arrBytes.Length - n);
			}
		}
	}

	public class Texture : Object
	{
		internal int m_nWidth = 64, m_nHeight = 64;
		public int width { get { return m_nWidth; } }
		public int height { get { return m_nHeight; } }
	}

	public class Texture2D : Texture
	{
		internal bool LoadImage(byte[] data)
		{
			// size from a PNG header; the pixels stay blank
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			// JPEG data is rejected here, while Unity's LoadImage decodes JPG as well as PNG.
			m_nWidth = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			m_nHeight = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextMesh : Component, IScreenItem
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public TextAnchor anchor;
		public TextAlignment alignment = TextAlignment.Left;
		public Color color = Color.white;

		public bool screenVisible { get { return !string.IsNullOrEmpty(text) && color.a > 0; } }
		public string screenKind { get { return "text"; } }
		public string screenText { get { return text; } }
		public Rect screenRect
		{
			get
			{
				string[] lines = (text ?? "").Split('\n');
				int n = 0;
				foreach (string s in lines) n = Math.Max(n, s.Length);
				float size = fontSize > 0 ? fontSize : 16f;
				Vector3 s3 = transform.lossyScale;
				Vector3 p = transform.position;
				// the game's labels are all anchored lower-left
				return new Rect(p.x, p.y, 0.5f * size * n * Math.Abs(s3.x), size * lines.Length * Math.Abs(s3.y));
			}
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the point unchanged, where Unity projects it into the camera's screen pixels.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class AssetBundle : Object
	{
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(GameObject)); }
		public Object LoadAsset(string name, Type type) { return Resources.Load(this.name + "/" + name, type); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(LoadAsset(name, type)); }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; private set; }
		internal AssetBundleRequest(Object o) { asset = o; }
	}

	public class AssetBundleManifest : Object
	{
	}

	public class WWW : IEnumerator
	{
		readonly string m_strUrl;
		readonly Task<byte[]> m_xTask;
		readonly int m_nFrame;
		string m_strError;
		byte[] m_arrBytes;
		Texture2D m_xTexture;

		public WWW(string url)
		{
			m_strUrl = url;
			m_nFrame = EngineHost.s_nFrame;
			m_xTask = Fetch(url);
		}

		static async Task<byte[]> Fetch(string url)
		{
			using (HttpClientHandler h = new HttpClientHandler { Proxy = WebRequest.DefaultWebProxy, UseProxy = WebRequest.DefaultWebProxy != null })
			using (HttpClient c = new HttpClient(h) { Timeout = TimeSpan.FromSeconds(10) })
			{
				HttpResponseMessage r = await c.GetAsync(url);
				if (!r.IsSuccessStatusCode) throw new Exception((int)r.StatusCode + " " + r.ReasonPhrase);
				return await r.Content.ReadAsByteArrayAsync();
			}
		}

		public string url { get { return m_strUrl; } }
		public object Current { get { return null; } }
		public bool MoveNext() { return !isDone; }
		public void Reset() { }
		public bool isDone
		{
			get
			{
				if (m_arrBytes != null || m_strError != null) return true;
				if (EngineHost.s_nFrame <= m_nFrame) return false;
				try
				{
					// Unlike Unity, whose isDone never blocks, the first check after the starting
					// frame waits up to 10 seconds for the download.
					if (!m_xTask.Wait(TimeSpan.FromSeconds(10))) m_strError = "Request timeout";
					else m_arrBytes = m_xTask.Result;
				}
				catch (AggregateException ex)
				{
					m_strError = ex.InnerException.Message;
				}
				return true;
			}
		}
		public string error { get { return isDone ? m_strError : null; } }
		public Texture2D texture
		{
			get
			{
				if (m_xTexture == null)
				{
					m_xTexture = new Texture2D();
					m_xTexture.LoadImage(isDone ? m_arrBytes : null);
					m_xTexture.name = Path.GetFileName(m_strUrl);
				}
				return m_xTexture;
			}
		}
		/// <summary>
		/// The Encoding argument is ignored and UTF-8 is used, unlike Unity, which encodes with the
		/// given encoding.
		/// </summary>
		public static string EscapeURL(string s, Encoding e) { return Uri.EscapeDataString(s ?? ""); }
		public static string UnEscapeURL(string s, Encoding e) { return Uri.UnescapeDataString((s ?? "").Replace('+', ' ')); }
	}
}
