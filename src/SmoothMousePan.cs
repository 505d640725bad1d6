using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// This script moves the camera left and right based on the horizontal position of your mouse.
/// It is meant to be attached to the main camera.

[AddComponentMenu("Jalvivio/Camera-Control/Smooth Mouse Pan")]
public class SmoothMousePan : MonoBehaviour {

	/// <summary>
	/// Any value other than MouseXAndY or MouseX falls through to the vertical-only branch.
	/// </summary>
	public MovementAxes axes;
	// Possible rotation axes.
	public enum MovementAxes
	{
		MouseXAndY = 0,
		// Move through the X and Y axis
		MouseX = 1,
		// Move horizontally
		MouseY = 2,
		// Move vertically
	}
	public float TouchIgnoreZoneWidth = 0.25f;
	// If touch is on the most left 25% of the screeen: ignore
	public float TouchIgnoreZoneStart = 0.0f;
	// If touch is after this percentage, only count things: 50% -> Middle of the screen
	public float mouseSensitivityX = 15.0f;
    // Mouse sensitivity
	public float mouseSensitivityY = 15.0f;
	public float minimumX = -360f;
	// Min and max horizontal angles
	public float maximumX = 360f;
	public float minimumY = -60f;
	// Min and max vertical angles
	public float maximumY = 60f;
	float moveX = 0f;
	// Amount of horizontal movement
	float moveY = 0f;
	// Amount of vertical movement
	float movAverageX = 0f;
	// Average of horizontal movement
	float movAverageY = 0f;
	// Average of vertical movement
	bool mouseButtonPressed = false;
	// If mouse button is pressed
	List<float> movArrayX = new List<float>();
	// Array of all movements
	List<float> movArrayY = new List<float>();
	// Array of all movements
	public float frameCounter = 20f;
	// How many frames to count
	float toneDown = 3.0f;  // Dämpfer
	float speed = 1.0f;

	/// <summary>
	/// The value persists between frames because SmoothDamp reads and updates it through ref.
	/// </summary>
	Vector3 velocity = Vector3.zero;
	// Velocity of the camera

	float referenceHeight = 800;
	float referenceWidth = 1280;

	Light light;
	public bool shouldDimLight = false;

	void Start () {
		if (Application.platform == RuntimePlatform.Android) {
			toneDown = 3.0f;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// The larger divisor on iPhone makes touch panning slower than on Android.
			toneDown = 15.0f;
		}

		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}

	void Update ()
	{

		// A release counts even over UI or with something selected, or the camera would go on
		// panning with the button up.
		if (Input.GetMouseButtonUp(0)) {
			mouseButtonPressed = false;
		}

		// Returning here also skips adding to the history, so the glide pauses while the pointer
		// is over UI.
		if (EventSystem.current.IsPointerOverGameObject ())
		{
			// Over UI
			return;
		}

		if (EventSystem.current.currentSelectedGameObject)   // Dont move when anything is selected
		{
			return;
		}
		
		// Set mouseButtonPressed
		if (Input.GetMouseButtonDown(0)) {
			mouseButtonPressed = true;
		}
		if (Input.GetMouseButtonUp(0)) {
			mouseButtonPressed = false;
		}

		// Check which axes to use
		if (axes == MovementAxes.MouseXAndY) {
			// Reset movement values
			movAverageX = 0f;
			movAverageY = 0f;
			moveX = 0f;
			moveY = 0f;
			
			// This stays zero unless a qualifying touch moves this frame, so stationary or missing
			// touches add 0 to the history.
			Vector2 deltaTouchPos = new Vector2 (0f, 0f);
			
			if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
				if (mouseButtonPressed) {	// If mouse button is pressed
					// Input counts only to the right of Screen.width × (TouchIgnoreZoneWidth +
					// TouchIgnoreZoneStart). For example, 1280 × (0.25 + 0) means x must be
					// greater than 320.
					if (Input.mousePosition.x > Screen.width * TouchIgnoreZoneWidth + Screen.width * TouchIgnoreZoneStart) {
						moveX = -Input.GetAxis ("Mouse X") * mouseSensitivityX;
						// Get horizontal movement
						moveY = -Input.GetAxis ("Mouse Y") * mouseSensitivityY;
						// Get vertical movement
					}
				}
			} else {
				
				if (Input.touchCount > 0) { // If the screen is touched
					
					if(Input.GetTouch(0).phase == TouchPhase.Moved) { // If the first touch moved
						
						if(Input.GetTouch(0).position.x > Screen.width * TouchIgnoreZoneWidth + Screen.width * TouchIgnoreZoneStart) { // When not in the ignore zone
							
							deltaTouchPos = Input.GetTouch(0).deltaPosition;
							// Touch deltas are scaled to an 800-pixel reference height and then
							// divided by toneDown. For example, on a 1600-pixel-high screen a
							// 20-pixel delta becomes 10, and with toneDown 3 it becomes about
							// 3.33.
							deltaTouchPos = (deltaTouchPos * (referenceHeight/Screen.height))/toneDown; // check how fast the movement was
							
							// Calculate the movement speed
							if (Input.GetTouch(0).deltaTime != 0) {
								// Speed is the scaled distance divided by 100 and by the touch's
								// frame time. For example, a magnitude of 10 over 0.02 s gives 5.
								// Speed is kept after the finger lifts and multiplies the glide.
								speed = deltaTouchPos.magnitude / 100 / Input.GetTouch(0).deltaTime;
							}
							else {
								// A zero deltaTime would divide by zero, so 0.001 s stands in for
								// it.
								speed = deltaTouchPos.magnitude / 100 / 0.001f; 
							}
						}
					}
				}
				
				moveX = -deltaTouchPos.x;
				moveY = -deltaTouchPos.y;
			}
			
			// Add new values to arrays
			
			if (movArrayX.Count >= frameCounter) {
				// Only one entry is dropped per frame, so lowering frameCounter at runtime shrinks
				// the window by just one per frame.
				movArrayX.RemoveAt (0);
			}
			if (movArrayY.Count >= frameCounter) {
				movArrayY.RemoveAt (0);
			}
			
			// A value is appended every frame, including 0 when there is no input. After release,
			// zeros gradually fill the window, so the glide fades out within frameCounter frames.
			movArrayX.Add (moveX);
			movArrayY.Add (moveY);
			
			// Get average of movement from current and last frames
			if (!mouseButtonPressed) {
				// Get average movement of horizontal
				for (int i = 0; i < movArrayX.Count; i++) {
					movAverageX = movAverageX + movArrayX[i];
				}
				// Get average movement of vertical
				for (int i = 0; i < movArrayY.Count; i++) {
					movAverageY = movAverageY + movArrayY[i];
				}
				
				// Count is at least 1 here because a value was just added.
				movAverageX = movAverageX / movArrayX.Count;
				movAverageY = movAverageY / movArrayY.Count;
				
				// Calculate with speed for continuing movement
				movAverageX = movAverageX * (speed/10);
				movAverageY = movAverageY * (speed/10);
			}
			
			
			
			// Calculate the new transform
			
			if (mouseButtonPressed) {	// Without continuing movement
				// While the button is held, the camera follows the raw movement of this frame, and
				// averaging applies only after release.
				movAverageX = moveX;
				movAverageY = moveY;
			}
			
			// Vertical input moves the camera along z while its height stays the same. minimumY
			// and maximumY therefore bound z, not y.
			float clampedX = Mathf.Clamp(transform.position.x + movAverageX, minimumX, maximumX);
			float curY = transform.position.y;
			float clampedZ = Mathf.Clamp(transform.position.z + movAverageY, minimumY, maximumY);
			// The 0.02 s smoothing time with no speed limit keeps the camera close to the clamped
			// target. Because velocity is shared by all three axis modes, switching modes carries
			// the current momentum over.
			transform.position = Vector3.SmoothDamp(transform.position, new Vector3(clampedX, curY, clampedZ), ref velocity, 0.02f, Mathf.Infinity, Time.deltaTime);
			
		} else if (axes == MovementAxes.MouseX)
		{	// Uses only X axes
			// Reset movement values
			movAverageX = 0f;
			moveX = 0f;
			
			Vector2 deltaTouchPos = new Vector2 (0f, 0f);
			
			if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
				if (mouseButtonPressed) {	// If mouse button is pressed
					if (Input.mousePosition.x > Screen.width * TouchIgnoreZoneWidth + Screen.width * TouchIgnoreZoneStart) {
						moveX = -Input.GetAxis ("Mouse X") * mouseSensitivityX;	// Get horizontal movement
					}
				}
			} else {
				
				if (Input.touchCount > 0) {	// If the screen is touched
					
					if(Input.GetTouch(0).phase == TouchPhase.Moved) { // If the first touch moved
						
						if(Input.GetTouch(0).position.x > Screen.width * TouchIgnoreZoneWidth + Screen.width * TouchIgnoreZoneStart) { // When not in the ignore zone
							
							deltaTouchPos = Input.GetTouch(0).deltaPosition;
							deltaTouchPos = (deltaTouchPos * (referenceHeight/Screen.height))/toneDown; // check how fast the movement was
							
							// Calculate the movement speed
							if (Input.GetTouch(0).deltaTime != 0) {
								speed = deltaTouchPos.magnitude / 100 / Input.GetTouch(0).deltaTime;
							}
							else {
								speed = deltaTouchPos.magnitude / 100 / 0.001f; 
							}
						}
					}
				}
				
				moveX = -deltaTouchPos.x;
			}
			
			// Add new values to arrays
			
			if (movArrayX.Count >= frameCounter) {
				movArrayX.RemoveAt (0);
			}
			
			movArrayX.Add (moveX);
			
			// Get average of movement from current and last frames
			if (!mouseButtonPressed) {
				
				// Get average movement of horizontal
				for (int i = 0; i < movArrayX.Count; i++) {
					movAverageX = movAverageX + movArrayX[i];
				}
				
				movAverageX = movAverageX / movArrayX.Count;
				// Calculate with speed for continuing movement
				movAverageX = movAverageX * (speed/10);
			}
			
			// Calculate the new transform
			
			if (mouseButtonPressed) {	// Without continuing movement
				movAverageX = moveX;
			}

			float clampedX = Mathf.Clamp(transform.position.x + movAverageX, minimumX, maximumX);
			float curY = transform.position.y;
			float curZ = transform.position.z;
			transform.position = Vector3.SmoothDamp(transform.position, new Vector3(clampedX, curY, curZ), ref velocity, 0.02f, Mathf.Infinity, Time.deltaTime);

		} else
		{	// Uses only the Y axis
			// Reset movement values
			movAverageY = 0f;
			moveY = 0f;
			
			Vector2 deltaTouchPos = new Vector2 (0f, 0f);
			
			if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
				if (mouseButtonPressed) {	// If mouse button is pressed
					if (Input.mousePosition.x > Screen.width * TouchIgnoreZoneWidth + Screen.width * TouchIgnoreZoneStart) {
						moveY = -Input.GetAxis ("Mouse Y") * mouseSensitivityY;	// Get vertical movement
					}
				}
			} else {
				
				if (Input.touchCount > 0) {	// If the screen is touched
					
					if(Input.GetTouch(0).phase == TouchPhase.Moved) { // If the first touch moved
						
						if(Input.GetTouch(0).position.x > Screen.width * TouchIgnoreZoneWidth + Screen.width * TouchIgnoreZoneStart) { // When not in the ignore zone
							
							deltaTouchPos = Input.GetTouch(0).deltaPosition;
							deltaTouchPos = (deltaTouchPos * (referenceHeight/Screen.height))/toneDown; // check how fast the movement was
							
							// Calculate the movement speed
							if (Input.GetTouch(0).deltaTime != 0) {
								speed = deltaTouchPos.magnitude / 100 / Input.GetTouch(0).deltaTime;
							}
							else {
								speed = deltaTouchPos.magnitude / 100 / 0.001f; 
							}
						}
					}
				}
				
				moveY = -deltaTouchPos.y;
			}
			
			// Add new values to arrays
			if (movArrayY.Count >= frameCounter) {
				movArrayY.RemoveAt (0);
			}
			
			movArrayY.Add (moveY);
			
			// Get average of movement from current and last frames
			if (!mouseButtonPressed) {
				
				// Get average movement of vertical
				for (int i = 0; i < movArrayY.Count; i++) {
					movAverageY = movAverageY + movArrayY[i];
				}
				movAverageY = movAverageY / movArrayY.Count;
				// Calculate with speed for continuing movement
				movAverageY = movAverageY * (speed/10);
			}
			
			// Calculate the new transform
			
			if (mouseButtonPressed) {	// Without continuing movement
				movAverageY = moveY;
			}
			
			float curX = transform.position.x;
			float curY = transform.position.y;
			float clampedZ = Mathf.Clamp(transform.position.z + movAverageY, minimumY, maximumY);
			transform.position = Vector3.SmoothDamp(transform.position, new Vector3(curX, curY, clampedZ), ref velocity, 0.02f, Mathf.Infinity, Time.deltaTime);
		}
	}
}
