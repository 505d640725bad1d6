/*
 * Singleton that holds GameView and DataView GameObject references.
 */
using UnityEngine;
using QuareDor.Api;

namespace QuareDor.Game{
	public class GamePrefabs : Singleton<GamePrefabs> {
		public GameObject GameView;
		public GameObject DataView;
	}
}
