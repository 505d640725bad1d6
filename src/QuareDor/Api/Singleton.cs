namespace QuareDor.Api {
	using System.Linq;
	using UnityEngine;

	/// <summary>
	/// A behaviour with one instance, the one in the scene.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

		public static T Instance {
			get { return FindObjectsOfType<T>().FirstOrDefault(); }
		}
	}
}
