using UnityEngine;

public class Keep : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object alive across Application.LoadLevel calls, which would otherwise
		// destroy it.
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
