/*
 * Instantiates one character from Resources at the position and rotation in the injected
 * CharacterData. A player is parented to the player holder, given a PlayerMovementView, the Player
 * tag and the PLAYER layer, and scaled by the level power, and the camera activation signal is
 * then dispatched with it. Any other character goes under the NPC holder on the NPC layer, gets a
 * tag chosen by its Power, and gets an AIMovementView and a HealthBar filled with its HP, Power
 * and Speed.
 */
using System;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using QuareDor.Api;

namespace QuareDor.Game
{
	public class CreateCharacterCommand : Command
	{
		[Inject]
		public ICommonConfig commonConfig { get; set; }
		
		[Inject(GameElement.PLAYER_HOLDER)]
		public GameObject playerHolder{ get; set; }
		
		[Inject(GameElement.NPC_HOLDER)]
		public GameObject npcHolder{ get; set; }
		
		[Inject(GameElement.WAYPOINT_NETWORK_HOLDER)]
		public GameObject waypointNetworkHolder{ get; set; }
		
		[Inject]
		public CharacterData characterData{ get; set; }
		
		[Inject]
		public CameraActivationSignal cameraActivationSignal { get; set; }
			
		public override void Execute()
		{
			GameObject character = getCharacter(characterData.characterName, characterData.position, characterData.rotation, characterData.aiType);
			
			if(characterData.aiType.Equals(AiType.PLAYER))
			{
				character.transform.parent = playerHolder.transform;
				character.AddComponent<PlayerMovementView>();
				character.tag = "Player";
				character.layer = LayerMask.NameToLayer("PLAYER");
				// Scale grows by 0.1 for each power level above 1, starting at 0.4; for example, a
				// power of 3 gives 0.4 + 2 * 0.1 = 0.6.
				float scale = 0.4f + ((GameWorldLevel.power - 1) * 0.1f);
				// The prefab needs a child named Panda, because FindChild returns null when there
				// is none.
				character.transform.FindChild("Panda").transform.localScale = new Vector3(scale, scale, scale);
			
				cameraActivationSignal.Dispatch(character);
			}
			else
			{
				character.transform.parent = npcHolder.transform;
				character.layer = LayerMask.NameToLayer("NPC");
				
				// Powers 1 to 4 map to tags NPC1 to NPC4, and every other value, including 0 or
				// negatives, becomes BOSS.
				switch (characterData.Power)
				{
				case 1:
					character.tag = "NPC1";
					break;
				case 2:
					character.tag = "NPC2";
					break;
				case 3:
					character.tag = "NPC3";
					break;
				case 4:
					character.tag = "NPC4";
					break;
				default:
					character.tag = "BOSS";
					break;
				}
				
				character.AddComponent<AIMovementView>();
				AIMovementView aiMovementView = character.GetComponent<AIMovementView>();
				aiMovementView.HP = characterData.HP;
				// A BOSS gets a Power of 4 whatever its data holds; for example, data Power 7
				// gives tag BOSS and Power 4.
				aiMovementView.Power = character.tag == "BOSS" ? 4 : characterData.Power;
				aiMovementView.Speed = characterData.Speed;
				// The character prefab must contain a HealthBar in its hierarchy, or this
				// reference is null.
				HealthBar healthBar = character.GetComponentInChildren<HealthBar>();
				healthBar.HP = characterData.HP;
			}
		}
		
		/// <summary>
		/// Loads the prefab from the folder chosen by the AI type plus the character name and
		/// instantiates it at the given position and rotation. It throws ArgumentNullException when
		/// nothing loads.
		/// </summary>
		GameObject getCharacter(string characterName, Vector3 position, Quaternion rotation, AiType aiType)
		{
			string characterLocation = getCharacterLocation(aiType);
			
			GameObject tempCharacter = Resources.Load(characterLocation + characterName) as GameObject;
			if(tempCharacter == null)
			{
				throw new ArgumentNullException("character", "No character was found in Resources: " + characterData.characterName);
			}
			return GameObject.Instantiate(tempCharacter, position, rotation) as GameObject;
		}
		
		/// <summary>
		/// Only PLAYER and NPC map to a configured folder. Any other AI type, or a folder that is
		/// null or empty, leaves the string empty and throws.
		/// </summary>
		string getCharacterLocation(AiType aiType)
		{
			string characterLocation = string.Empty;
			switch (aiType)
			{
			case AiType.PLAYER:
				characterLocation = commonConfig.characterLocationPlayer;
				break;
			case AiType.NPC:
				characterLocation = commonConfig.characterLocationNPC;
				break;
			}
			if(string.IsNullOrEmpty(characterLocation))
			{
				throw new ArgumentNullException("characterLocation", "Character location is not set properly");
			}
			return characterLocation;
		}
	}
}
