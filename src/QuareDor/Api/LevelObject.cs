namespace QuareDor.Api {
	using UnityEngine;

	/// <summary>
	/// One item of a level file, standing on its field.
	/// </summary>
	public class LevelObject {
		public LevelObjectCategory category;
		public string objectName;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public int HP;
		public int Power;
		public float Speed;
	}
}
