// Stand-in for UnityEngine.MonoBehaviour: the base of a script object whose messages (Awake, Start, Update, ...) Unity
// calls by name. The host (example/ or a test) plays Unity's part and calls them through SendMessage.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		/// <summary>Calls the message method of that name (any access, declared on this class or a base), as Unity does.</summary>
		public void SendMessage(string methodName)
		{
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					try {
						m.Invoke(this, null);
					} catch (TargetInvocationException e) {
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					return;
				}
			}
		}
	}
}
