// Stands in for the com.ether.extension utility library: the component, transform and vector
// extension methods that src calls.
using UnityEngine;

namespace com.ether.extension
{
	public static class ComponentExtensions
	{
		public static T GetOrAddComponent<T>(this Component component) where T : Component
		{
			T found = component.GetComponent<T>();
			return found != null ? found : component.gameObject.AddComponent<T>();
		}

		public static void SetActiveChildren(this Transform transform, bool active)
		{
			foreach (Transform child in transform)
				child.gameObject.SetActive(active);
		}

		public static void DestroyChildren(this Transform transform)
		{
			foreach (Transform child in transform)
				Object.Destroy(child.gameObject);
		}

		// a Vector3 is a value: these change and return a copy
		public static Vector3 SetX(this Vector3 vector, float x)
		{
			vector.x = x;
			return vector;
		}

		public static Vector3 SetY(this Vector3 vector, float y)
		{
			vector.y = y;
			return vector;
		}
	}
}
