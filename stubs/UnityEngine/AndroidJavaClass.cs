// Stand-in for UnityEngine.AndroidJavaClass: a Java class reached through JNI, for its static methods (see AndroidJavaObject).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(JavaClassAttribute.Find(className), null)
		{
		}
	}
}
