/*
 * Resets the enemy counters, selects every CHARACTER entry in the level data and dispatches one
 * CreateCharacterSignal per entry. Each entry's name loses its configured NPC or player suffix,
 * and that suffix decides the AI type; each NPC entry adds one to the enemy counts.
 */
using QuareDor.Api;
using strange.extensions.command.impl;
using System;
using System.Linq;

namespace QuareDor.Game
{
	public class CreateCharactersCommand : Command
	{
		[Inject]
		public CreateCharacterSignal createCharacterSignal { get; set; }
		
		[Inject]
		public ILevelData levelData { get; set; }
		
		[Inject]
		public ICommonConfig commonConfig { get; set; }
		
		public override void Execute()
		{
			GameWorldLevel.enemyCounter = 0;
			Score.enemyMax = 0;
			Score.enemyCounter = 0;
			
			LevelObject[] characters = levelData.levelObjects.Where(l => l.category == LevelObjectCategory.CHARACTER).ToArray();

			foreach (LevelObject character in characters)
			{
				CreateCharacter(character);
			}
		}
		
		void CreateCharacter(LevelObject character)
		{
			String characterName = "";
			AiType aiType = AiType.NPC;
			
			// The suffix is cut by its length; for example, a 10-character name with a 4-character
			// suffix keeps its first 6 characters.
			if (character.objectName.EndsWith(commonConfig.npcSuffix))
			{
				characterName = character.objectName.Substring(0, character.objectName.Length - commonConfig.npcSuffix.Length);
				aiType = AiType.NPC;
				GameWorldLevel.enemyCounter++;
				Score.enemyMax++;
			}
			
			// The player check runs second, so it wins when a name ends with both suffixes. A name
			// that matches neither is dispatched with an empty name and the NPC default, but it is
			// not counted as an enemy.
			if (character.objectName.EndsWith(commonConfig.playerSuffix))
			{
				characterName = character.objectName.Substring(0, character.objectName.Length - commonConfig.playerSuffix.Length);
				aiType = AiType.PLAYER;
			}
			
			createCharacterSignal.Dispatch (new CharacterData (characterName, aiType, character.position, character.rotation, character.HP, character.Power, character.Speed));
		}
	}
}
