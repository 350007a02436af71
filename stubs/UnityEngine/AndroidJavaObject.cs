// Stand-in for UnityEngine.AndroidJavaObject: a Java object reached through JNI. Here a Java class is a stand-in C#
// class marked [JavaClass("java.class.Name")] (one file each, see Plugins/); calls are routed by Java method name to the
// stand-in's method of the same name and arity. A Java object returned where an AndroidJavaObject is asked for comes
// back wrapped; a Java exception (any exception a stand-in throws) comes back as AndroidJavaException.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected Type class_;
		protected object object_;

		internal AndroidJavaObject(Type cls, object obj)
		{
			class_ = cls;
			object_ = obj;
		}

		public void Call(string methodName, params object[] args)
		{
			CallMethod(object_, methodName, args, false);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Convert<T>(CallMethod(object_, methodName, args, false));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			CallMethod(null, methodName, args, true);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Convert<T>(CallMethod(null, methodName, args, true));
		}

		public void Dispose()
		{
			object_ = null;
		}

		private object CallMethod(object target, string methodName, object[] args, bool isStatic)
		{
			if (args == null) {
				args = new object[] { null };
			}
			if (!isStatic && target == null) {
				throw new AndroidJavaException("java.lang.NullPointerException: " + methodName);
			}
			foreach (MethodInfo m in class_.GetMethods(BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance))) {
				if (m.Name == methodName && Fits(m.GetParameters(), args)) {
					return Invoke(() => m.Invoke(target, args));
				}
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + class_.Name + "." + methodName + " with " + args.Length + " arguments");
		}

		private static bool Fits(ParameterInfo[] ps, object[] args)
		{
			if (ps.Length != args.Length) {
				return false;
			}
			for (int i = 0; i < ps.Length; i++) {
				Type t = ps[i].ParameterType;
				if (args[i] == null ? t.IsValueType : !t.IsInstanceOfType(args[i])) {
					return false;
				}
			}
			return true;
		}

		private static object Invoke(Func<object> f)
		{
			try {
				return f();
			} catch (TargetInvocationException e) {
				throw new AndroidJavaException(e.InnerException.GetType().Name + ": " + e.InnerException.Message, e.InnerException);
			}
		}

		private static T Convert<T>(object result)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) {
				return result == null ? default(T) : (T)(object)new AndroidJavaObject(result.GetType(), result);
			}
			return (T)result;
		}
	}

	/// <summary>A Java exception thrown by a call.</summary>
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}

		public AndroidJavaException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	/// <summary>Marks a stand-in class as the Java class of that name.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class JavaClassAttribute : Attribute
	{
		private static Dictionary<string, Type> classes_;

		public string Name { get; private set; }

		public JavaClassAttribute(string name)
		{
			Name = name;
		}

		/// <summary>The stand-in class of a Java class name; ClassNotFoundException if none.</summary>
		public static Type Find(string className)
		{
			lock (typeof(JavaClassAttribute)) {
				if (classes_ == null) {
					classes_ = new Dictionary<string, Type>();
					foreach (Type t in typeof(JavaClassAttribute).Assembly.GetTypes()) {
						JavaClassAttribute a = t.GetCustomAttribute<JavaClassAttribute>();
						if (a != null) {
							classes_[a.Name] = t;
						}
					}
				}
				Type cls;
				if (!classes_.TryGetValue(className, out cls)) {
					throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
				}
				return cls;
			}
		}
	}
}
