/*
 * Builds the level from the injected level data by resetting the collectible and level counters,
 * creating a LEVEL object under the level holder, instantiating the background prefab and then
 * walking every level object. Characters and pickable items are not instantiated here; they only
 * set the player model's Power and HP and raise the collectible and torch counts. Every other
 * object is loaded from the prefabs location, instantiated under LEVEL and tagged by its category
 * or name. Destroyable walls also get a DestroyableCubeView holding their HP, and exploding blocks
 * are armed.
 */
using QuareDor.Api;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using QuareDor;
using UnityEngine;

namespace QuareDor.Game
{
	public class ConstructLevelCommand : Command
	{
		[Inject]
		public  ILevelData levelData{ get; set; }

		[Inject]
		public ICommonConfig commonConfig{ get; set; }

		[Inject(GameElement.LEVEL_HOLDER)]
		public  GameObject levelHolder{ get; set; }

		[Inject]
		public IPlayerModel playerModel{ get; set; }

		public override void Execute()
		{
			// The counters are zeroed before the loop because the loop only increments them, so a
			// second construction starts its count from 0.
			Score.collectibleMax = 0;
			Score.collectibleCounter = 0;
			ConstructLevel ();
		}
		
		void ConstructLevel()
		{
			GameObject level = new GameObject("LEVEL");
			// Each construction adds a new LEVEL child at the end of the holder's children, which
			// is the child the waypoint network command reads.
			level.transform.parent = levelHolder.transform;
			
			GameObject backgroundObject = Object.Instantiate(getGameObjectFromResources(commonConfig.prefabsLocation + levelData.backgroundObject)) as GameObject;
			backgroundObject.transform.parent = level.transform;
			
			GameWorldLevel.pandaKidCounter = 0;
			GameWorldLevel.torchCounter = 0;

			foreach(LevelObject levelObject in levelData.levelObjects)
			{
				// A player entry copies its Power and HP into the player model, and each gold or
				// diamond entry adds one to the collectible maximum; continue then skips
				// instantiation for the whole entry.
				if(levelObject.category == LevelObjectCategory.CHARACTER || levelObject.category == LevelObjectCategory.PICKABLE_ITEM)
				{
					if(levelObject.objectName.Equals("player_goodGuy"))
					{
						playerModel.Power = levelObject.Power;
						playerModel.HP = levelObject.HP;
					}

					if (levelObject.objectName == "item_gold" || levelObject.objectName == "item_diamond")
					{
						Score.collectibleMax++;
					}

					if (levelObject.objectName == "item_torch")
					{
						GameWorldLevel.torchCounter++;
					}
					continue;
				}
				
				// The position and rotation are written to the loaded prefab itself, so the copy
				// made by Instantiate starts with them.
				GameObject tempGameObject = getGameObjectFromResources(commonConfig.prefabsLocation + levelObject.objectName);
				tempGameObject.transform.position = levelObject.position;
				tempGameObject.transform.rotation = levelObject.rotation;
				
				GameObject gameObject = Object.Instantiate(tempGameObject) as GameObject;
				gameObject.transform.parent = level.transform;
				
				if(levelObject.category == LevelObjectCategory.UNDESTROYABLE_WALL || levelObject.category == LevelObjectCategory.PICKABLE_ITEM)
				{
					gameObject.tag = "UnDestroyableCube";
				}
				
				if(levelObject.category == LevelObjectCategory.DESTROYABLE_WALL)
				{
					if(levelObject.objectName.Equals("cube_des_kid"))
					{
						GameWorldLevel.pandaKidCounter++;
					}
					
					// The component is added at runtime, and GetComponentInChildren checks the
					// object itself first, so it returns a DestroyableCubeView that receives the
					// HP from the level data.
					gameObject.AddComponent<DestroyableCubeView>();
					gameObject.tag = "DestroyableCube";
					DestroyableCubeView destroyableCube = gameObject.GetComponentInChildren<DestroyableCubeView>();
					destroyableCube.HP = levelObject.HP;
				}
				
				if(levelObject.category == LevelObjectCategory.FLOOR)
				{
					gameObject.tag = "Floor";
				}

				if(levelObject.objectName.Equals("exploding_block"))
				{
					gameObject.tag = "Bomb";
					BombView bombView = gameObject.GetComponent<BombView>();
					bombView.ArmBombWithDelay(1f, 5, true, 1f, true);
				}
			}
		}
		
		/// <summary>
		/// A path that Resources.Load cannot resolve to a GameObject throws ArgumentException,
		/// which stops the rest of the level from being built.
		/// </summary>
		GameObject getGameObjectFromResources(string path)
		{
			GameObject gameObjectFromResources = Resources.Load(path) as GameObject;
			if(gameObjectFromResources == null)
			{
				throw new System.ArgumentException("Object could not be loaded. Path: " + path, "path");
			}
			return gameObjectFromResources;
		}
	}
}
