/*
 * Bundles a character's prefab name, side, placement and stats, each copied unchanged from the
 * constructor's arguments.
 */
using UnityEngine;

namespace QuareDor.Game
{
	/// <summary>
	/// What CreateCharacterCommand needs to spawn one character.
	/// </summary>
	public class CharacterData
	{
		public string characterName;
		public AiType aiType;
		public Vector3 position;
		public Quaternion rotation;
		public int HP;
		public int Power;
		public float Speed;

		/// <summary>
		/// HP, Power and Speed keep the values they are given here.
		/// </summary>
		public CharacterData(string characterName, AiType aiType, Vector3 position, Quaternion rotation, int HP, int Power, float Speed)
		{
			this.characterName = characterName;
			this.aiType = aiType;
			this.position = position;
			this.rotation = rotation;
			this.HP = HP;
			this.Power = Power;
			this.Speed = Speed;
		}
	}
}
