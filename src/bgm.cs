using UnityEngine;

/// <summary>
/// The background music object a scene hands to MainView.
/// </summary>
public class bgm : MonoBehaviour {
}
