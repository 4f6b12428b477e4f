// Stand-in for the Unity engine: the Android Java bridge, handing calls to the Java-side stand-in in Plugins.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		static MethodInfo s_xCall;
		readonly string m_strClassName;

		internal AndroidJavaObject(string className)
		{
			m_strClassName = className;
		}

		static object Send(string className, string method, object[] args)
		{
			if (s_xCall == null)
			{
				Type t = Type.GetType("AndroidActivityStandIn, Plugins", true);
				s_xCall = t.GetMethod("Call", BindingFlags.Public | BindingFlags.Static);
			}
			try { return s_xCall.Invoke(null, new object[] { className, method, args ?? new object[0] }); }
			catch (TargetInvocationException ex) { throw ex.InnerException; }
		}

		public void Call(string methodName, params object[] args) { Send(m_strClassName, methodName, args); }
		/// <summary>
		/// Reads no Java field, unlike Unity: it returns a new object named after class and field.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(m_strClassName + "." + fieldName); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
