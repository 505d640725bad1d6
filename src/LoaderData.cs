using UnityEngine;

/// <summary>
/// Class for Selecting/switching and loading a scene
/// </summary>

public class LoaderData : MonoBehaviour {

	//Initiate enumeration - name of a scene to load
    public enum Scenes { MENU, GAME, FIRST_LOADING, STORYBOARD, BOSSFIGHT };

	//pass name of a scene we want to load
    public static Scenes scenesToLoad;

}
