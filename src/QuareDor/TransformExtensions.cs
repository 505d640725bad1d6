using System.Collections.Generic;
using UnityEngine;
using strange.extensions.pool.api;

namespace QuareDor
{
	public static class TransformExtensions
	{
		/// <summary>
		/// Every descendant with the tag, depth first.
		/// </summary>
		public static List<Transform> FindChildrenByTag(this Transform parent, string tag)
		{
			List<Transform> found = new List<Transform>();
			foreach (Transform child in parent)
			{
				if (child.tag == tag)
				{
					found.Add(child);
				}
				found.AddRange(child.FindChildrenByTag(tag));
			}
			return found;
		}

		public static void DestroyChildren(this Transform parent)
		{
			parent.DestroyChildren(false);
		}

		public static void DestroyChildren(this Transform parent, bool immediate)
		{
			foreach (Transform child in parent)
			{
				if (immediate)
				{
					Object.DestroyImmediate(child.gameObject);
				}
				else
				{
					Object.Destroy(child.gameObject);
				}
			}
		}

		/// <summary>
		/// The children stay where they are, inactive, and go back to the pool to be handed out again.
		/// </summary>
		public static void DestroyPooledChildren(this Transform parent, IPool<GameObject> pool)
		{
			foreach (Transform child in parent)
			{
				child.gameObject.SetActive(false);
				pool.ReturnInstance(child.gameObject);
			}
		}

		/// <summary>
		/// Turns every Behaviour below the transform off, or back on.
		/// </summary>
		public static void PauseObjectsInHierarchy(this Transform parent, bool pause)
		{
			foreach (Transform child in parent)
			{
				foreach (Behaviour behaviour in child.GetComponentsInChildren<Behaviour>(true))
				{
					behaviour.enabled = !pause;
				}
			}
		}
	}
}
