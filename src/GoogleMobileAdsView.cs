/*
 * A MonoBehaviour whose Start, Awake and OnGUI hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoogleMobileAdsView : MonoBehaviour {

    void Start() {
        
    }

    void Awake()
    {
    }

    void OnGUI() {
      
    }
    
}
