// Stand-in for UnityEngine.GameObject: an object of the scene that holds components. A component (here the AudioSource)
// is made by adding it to a game object, as in Unity, where a component made with new is unusable. Nothing reads a game
// object's name or its list of components, so neither is kept.
using System;

namespace UnityEngine
{
	public class GameObject
	{
		public GameObject(string name)
		{
		}

		public T AddComponent<T>() where T : class
		{
			return (T)Activator.CreateInstance(typeof(T), true);
		}
	}
}
