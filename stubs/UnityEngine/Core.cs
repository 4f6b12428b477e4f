// Stand-in for the Unity engine: objects, the GameObject hierarchy, behaviours, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_nNextId;
		int m_nId = ++s_nNextId;
		internal bool m_bDestroyed;
		string m_strName = "";

		public virtual string name { get { return m_strName; } set { m_strName = value; } }
		public int GetInstanceID() { return m_nId; }

		internal static bool IsNull(Object o) { return (object)o == null || o.m_bDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && m_bDestroyed); }
		public override int GetHashCode() { return m_nId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object CloneObject()
		{
			Object o = (Object)MemberwiseClone();
			o.m_nId = ++s_nNextId;
			return o;
		}

		public static void Destroy(Object o) { if (!IsNull(o)) EngineHost.s_listDestroy.Add(o); }
		/// <summary>
		/// Empty body: nothing is marked, unlike Unity, where the object then survives scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }
		public static Object Instantiate(Object o) { return EngineHost.Clone(o); }
	}

	public sealed class GameObject : Object
	{
		internal Transform m_xTransform;
		internal List<Component> m_listComponent = new List<Component>();
		internal bool m_bActiveSelf = true;
		internal bool m_bAsset;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool bAsset)
		{
			this.name = name;
			m_bAsset = bAsset;
			m_xTransform = (Transform)EngineHost.NewComponent(this, typeof(Transform));
			m_listComponent.Add(m_xTransform);
			if (!bAsset) EngineHost.s_listRoot.Add(this);
		}

		public Transform transform { get { return m_xTransform; } }
		public bool activeSelf { get { return m_bActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (GameObject go = this; go != null; go = go.m_xTransform.m_xParent == null ? null : go.m_xTransform.m_xParent.m_xGameObject)
				{
					if (!go.m_bActiveSelf || go.m_bDestroyed || go.m_bAsset) return false;
				}
				return true;
			}
		}
		public void SetActive(bool b)
		{
			if (m_bActiveSelf == b) return;
			bool bWas = activeInHierarchy;
			m_bActiveSelf = b;
			if (bWas != activeInHierarchy) EngineHost.ActiveChanged(this, !bWas);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			Component c = EngineHost.NewComponent(this, t);
			m_listComponent.Add(c);
			if (activeInHierarchy) EngineHost.Activate(c);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t)
		{
			foreach (Component c in m_listComponent) if (!c.m_bDestroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public void SendMessage(string method, object value)
		{
			bool bFound = false;
			if (activeInHierarchy)
			{
				foreach (Component c in m_listComponent.ToArray())
				{
					if (c is MonoBehaviour && !c.m_bDestroyed) bFound |= EngineHost.CallMessage(c, method, value);
				}
			}
			if (!bFound) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in EngineHost.AllObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (name.StartsWith("/") && go.m_xTransform.m_xParent != null) continue;
				Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_xGameObject = EngineHost.s_xNewOwner;
		public GameObject gameObject { get { return m_xGameObject; } }
		public Transform transform { get { return m_xGameObject == null ? null : m_xGameObject.m_xTransform; } }
		public override string name { get { return m_xGameObject == null ? "" : m_xGameObject.name; } set { if (m_xGameObject != null) m_xGameObject.name = value; } }
		public T GetComponent<T>() { return m_xGameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;
		internal bool m_bAwoken;
		internal bool m_bStarted;
		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value) return;
				m_bEnabled = value;
				if (m_bAwoken && !m_bDestroyed && m_xGameObject.activeInHierarchy) EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return m_bEnabled && !m_bDestroyed && m_xGameObject != null && m_xGameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		/// <summary>
		/// Starts even on an inactive object, where Unity refuses and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_xOwner;
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_xWait;
		internal int m_nResumeFrame;
		internal bool m_bDone;
	}

	public sealed class WaitForEndOfFrame { }

	public class AsyncOperation
	{
		/// <summary>
		/// Always true here, where Unity's operations can stay unfinished for frames.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	public class Transform : Component
	{
		internal Transform m_xParent;
		internal List<Transform> m_listChild = new List<Transform>();
		Vector3 m_vLocalPosition;
		internal Quaternion m_qLocalRotation = Quaternion.identity;
		Vector3 m_vLocalScale = Vector3.one;

		public Transform parent { get { return m_xParent; } set { SetParent(value, true); } }
		public int childCount { get { return m_listChild.Count; } }
		public Transform GetChild(int index) { return m_listChild[index]; }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (Object.IsNull(p)) p = null;
			if (p == m_xParent) return;
			Vector3 vPos = position, vScale = lossyScale;
			Quaternion qRot = rotation;
			bool bWas = m_xGameObject.activeInHierarchy;
			if (m_xParent != null) m_xParent.m_listChild.Remove(this);
			else EngineHost.s_listRoot.Remove(m_xGameObject);
			m_xParent = p;
			if (p != null) p.m_listChild.Add(this);
			else if (!m_xGameObject.m_bAsset && !m_xGameObject.m_bDestroyed) EngineHost.s_listRoot.Add(m_xGameObject);
			if (worldPositionStays)
			{
				position = vPos;
				rotation = qRot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_vLocalScale = new Vector3(ps.x == 0 ? vScale.x : vScale.x / ps.x, ps.y == 0 ? vScale.y : vScale.y / ps.y, ps.z == 0 ? vScale.z : vScale.z / ps.z);
			}
			bool bNow = m_xGameObject.activeInHierarchy;
			if (bWas != bNow) EngineHost.ActiveChanged(m_xGameObject, bNow);
		}
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.m_listChild) if (c.m_xGameObject.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public Vector3 localPosition { get { return m_vLocalPosition; } set { m_vLocalPosition = value; } }
		public Vector3 localScale { get { return m_vLocalScale; } set { m_vLocalScale = value; } }
		public Vector3 position
		{
			get { return m_xParent == null ? m_vLocalPosition : m_xParent.TransformPoint(m_vLocalPosition); }
			set { m_vLocalPosition = m_xParent == null ? value : m_xParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_xParent == null ? m_qLocalRotation : m_xParent.rotation * m_qLocalRotation; }
			set { m_qLocalRotation = m_xParent == null ? value : Quaternion.Inverse(m_xParent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return m_xParent == null ? m_vLocalScale : Vector3.Scale(m_xParent.lossyScale, m_vLocalScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_vLocalPosition + m_qLocalRotation * Vector3.Scale(m_vLocalScale, p);
			return m_xParent == null ? v : m_xParent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_xParent != null) p = m_xParent.InverseTransformPoint(p);
			p = Quaternion.Inverse(m_qLocalRotation) * (p - m_vLocalPosition);
			return new Vector3(Div(p.x, m_vLocalScale.x), Div(p.y, m_vLocalScale.y), Div(p.z, m_vLocalScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public void Rotate(Vector3 eulers) { m_qLocalRotation = m_qLocalRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
	}

	// The engine's side: scene roots, callbacks, coroutines, destruction, cloning.
	public static partial class EngineHost
	{
		internal static GameObject s_xNewOwner;
		internal static List<GameObject> s_listRoot = new List<GameObject>();
		internal static List<Coroutine> s_listCoroutine = new List<Coroutine>();
		internal static List<Object> s_listDestroy = new List<Object>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> s_dicMethod = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static bool s_bEndOfFrame;

		internal static Component NewComponent(GameObject go, Type t)
		{
			GameObject prev = s_xNewOwner;
			s_xNewOwner = go;
			try { return (Component)Activator.CreateInstance(t, true); }
			catch (TargetInvocationException ex) { throw ex.InnerException; }
			finally { s_xNewOwner = prev; }
		}

		internal static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_listRoot.ToArray()) Walk(go.m_xTransform, list);
			return list;
		}
		static void Walk(Transform t, List<GameObject> list)
		{
			list.Add(t.m_xGameObject);
			foreach (Transform c in t.m_listChild.ToArray()) Walk(c, list);
		}

		internal static MethodInfo FindMethod(Type type, string name, bool bOneArg)
		{
			Dictionary<string, MethodInfo> dic;
			if (!s_dicMethod.TryGetValue(type, out dic)) s_dicMethod[type] = dic = new Dictionary<string, MethodInfo>();
			string key = bOneArg ? name + "/1" : name;
			MethodInfo mi;
			if (dic.TryGetValue(key, out mi)) return mi;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == (bOneArg ? 1 : 0) && !m.IsGenericMethodDefinition) { mi = m; break; }
				}
				if (mi != null) break;
			}
			dic[key] = mi;
			return mi;
		}

		internal static bool Call(Component c, string name)
		{
			MethodInfo mi = FindMethod(c.GetType(), name, false);
			if (mi == null) return false;
			try
			{
				object r = mi.Invoke(c, null);
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return true;
		}

		internal static bool CallMessage(Component c, string name, object value)
		{
			MethodInfo mi = FindMethod(c.GetType(), name, true) ?? FindMethod(c.GetType(), name, false);
			if (mi == null) return false;
			try
			{
				object r = mi.Invoke(c, mi.GetParameters().Length == 1 ? new object[] { value } : null);
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return true;
		}

		internal static void Activate(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.m_bDestroyed) return;
			if (!b.m_bAwoken)
			{
				b.m_bAwoken = true;
				Call(b, "Awake");
			}
			if (b.m_bEnabled && !b.m_bDestroyed && b.m_xGameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool bActive)
		{
			foreach (Component c in go.m_listComponent.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.m_bDestroyed) continue;
				if (bActive) Activate(b);
				else if (b.m_bAwoken && b.m_bEnabled) Call(b, "OnDisable");
			}
			foreach (Transform t in go.m_xTransform.m_listChild.ToArray())
			{
				if (t.m_xGameObject.m_bActiveSelf) ActiveChanged(t.m_xGameObject, bActive);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.m_bDestroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				bool bActive = go.activeInHierarchy;
				foreach (Transform t in go.m_xTransform.m_listChild.ToArray()) DestroyNow(t.m_xGameObject);
				foreach (Component c in go.m_listComponent.ToArray()) DestroyComponent(c, bActive);
				if (go.m_xTransform.m_xParent != null) go.m_xTransform.m_xParent.m_listChild.Remove(go.m_xTransform);
				else s_listRoot.Remove(go);
				go.m_bDestroyed = true;
				return;
			}
			Component xc = o as Component;
			if (xc is Transform) { DestroyNow(xc.m_xGameObject); return; }
			if (xc != null)
			{
				DestroyComponent(xc, xc.m_xGameObject.activeInHierarchy);
				xc.m_xGameObject.m_listComponent.Remove(xc);
				return;
			}
			o.m_bDestroyed = true;
		}

		static void DestroyComponent(Component c, bool bActive)
		{
			if (c.m_bDestroyed) return;
			Behaviour b = c as Behaviour;
			if (b != null && b.m_bAwoken)
			{
				if (bActive && b.m_bEnabled) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.m_bDestroyed = true;
		}

		internal static Object Clone(Object o)
		{
			if (Object.IsNull(o)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (go == null && comp == null) return o.CloneObject();
			GameObject src = go ?? comp.m_xGameObject;
			GameObject dst = CloneTree(src, null);
			dst.name = src.name + "(Clone)";
			if (dst.activeInHierarchy) ActiveChanged(dst, true);
			if (go != null) return dst;
			return dst.m_listComponent[src.m_listComponent.IndexOf(comp)];
		}

		static GameObject CloneTree(GameObject src, Transform parent)
		{
			GameObject dst = new GameObject(src.name);
			dst.m_bActiveSelf = false;
			if (parent != null) dst.m_xTransform.SetParent(parent, false);
			dst.m_xTransform.localPosition = src.m_xTransform.localPosition;
			dst.m_xTransform.m_qLocalRotation = src.m_xTransform.m_qLocalRotation;
			dst.m_xTransform.localScale = src.m_xTransform.localScale;
			foreach (Component c in src.m_listComponent)
			{
				if (c is Transform) continue;
				Component n = NewComponent(dst, c.GetType());
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				{
					// Every instance field is copied, private and non-serialized ones included,
					// and references keep pointing into the source tree; Unity copies only
					// serialized fields and redirects references within the cloned hierarchy to
					// the copies.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) f.SetValue(n, f.GetValue(c));
				}
				if (c is Behaviour) ((Behaviour)n).m_bEnabled = ((Behaviour)c).m_bEnabled;
				dst.m_listComponent.Add(n);
			}
			foreach (Transform t in src.m_xTransform.m_listChild) CloneTree(t.m_xGameObject, dst.m_xTransform);
			dst.m_bActiveSelf = src.m_bActiveSelf;
			return dst;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.m_xOwner = owner;
			if (routine == null) { c.m_bDone = true; return c; }
			c.m_stack.Push(routine);
			Step(c);
			if (!c.m_bDone) s_listCoroutine.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.m_xWait = null;
			while (!c.m_bDone)
			{
				if (c.m_stack.Count == 0) { c.m_bDone = true; return; }
				IEnumerator top = c.m_stack.Peek();
				bool bMore;
				try { bMore = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); c.m_bDone = true; return; }
				if (!bMore) { c.m_stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.m_stack.Push((IEnumerator)y); continue; }
				c.m_xWait = y;
				c.m_nResumeFrame = s_nFrame + 1;
				if (y is WaitForEndOfFrame) c.m_nResumeFrame = s_bEndOfFrame ? s_nFrame + 1 : s_nFrame;
				return;
			}
		}

		static bool Ready(Coroutine c, bool bEndOfFrame)
		{
			object w = c.m_xWait;
			if (w is WaitForEndOfFrame) return bEndOfFrame && s_nFrame >= c.m_nResumeFrame;
			if (bEndOfFrame) return false;
			if (w is Coroutine) return ((Coroutine)w).m_bDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return s_nFrame >= c.m_nResumeFrame;
		}

		static void RunCoroutines(bool bEndOfFrame)
		{
			s_bEndOfFrame = bEndOfFrame;
			foreach (Coroutine c in s_listCoroutine.ToArray())
			{
				if (c.m_bDone) continue;
				if (Object.IsNull(c.m_xOwner) || !c.m_xOwner.m_xGameObject.activeInHierarchy) { c.m_bDone = true; continue; }
				if (Ready(c, bEndOfFrame)) Step(c);
			}
			s_listCoroutine.RemoveAll(c => c.m_bDone);
			s_bEndOfFrame = false;
		}

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_listComponent) if (c is MonoBehaviour && ((Behaviour)c).m_bEnabled && !c.m_bDestroyed) list.Add((Behaviour)c);
			}
			return list;
		}

		/// <summary>
		/// Only Start, Update, LateUpdate and OnGUI are called here; Unity also calls FixedUpdate
		/// on its fixed timestep.
		/// </summary>
		static void RunFrameCallbacks()
		{
			List<Behaviour> list = Behaviours();
			foreach (Behaviour b in list)
			{
				if (b.m_bStarted || !b.isActiveAndEnabled) continue;
				b.m_bStarted = true;
				Call(b, "Start");
			}
			foreach (Behaviour b in list) if (b.m_bStarted && b.isActiveAndEnabled) Call(b, "Update");
			RunCoroutines(false);
			foreach (Behaviour b in list) if (b.m_bStarted && b.isActiveAndEnabled) Call(b, "LateUpdate");
			GUI.BeginFrame();
			foreach (Behaviour b in Behaviours())
			{
				if (!b.isActiveAndEnabled || FindMethod(b.GetType(), "OnGUI", false) == null) continue;
				GUI.BeginBehaviour(b);
				// OnGUI runs once per frame here, whereas Unity may call it several times a frame,
				// once per GUI event.
				Call(b, "OnGUI");
			}
			GUI.EndFrame();
			RunCoroutines(true);
			Object[] arrDestroy = s_listDestroy.ToArray();
			s_listDestroy.Clear();
			foreach (Object o in arrDestroy) DestroyNow(o);
		}

		static void ResetCore()
		{
			foreach (GameObject go in s_listRoot.ToArray()) DestroyNow(go);
			s_listRoot.Clear();
			s_listCoroutine.Clear();
			s_listDestroy.Clear();
		}
	}
}
