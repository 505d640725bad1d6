/*
 * Keeps one shared set of touch records that a coroutine refreshes every frame, so readers see the
 * same data through touchCount and touch or GetTouch. On touch platforms it copies Unity's touches
 * into the slots; on the listed desktop platforms it fakes slot 0 from the left mouse button. The
 * coroutine starts in PostConstruct, once injection has supplied the routine runner.
 */
using strange.extensions.command.impl;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace QuareDor.Main
{
	public class CustomInput : ICustomInput
    {
        public const int maxTouches = 10;        
		[Inject]
		public IRoutineRunner routineRunner { get; set; }

        public CustomTouch[] touch { get; private set; }

        public int touchCount { get; private set; }

        /// <summary>
        /// Runs after injection, so routineRunner is set; all ten records exist before the first
        /// refresh.
        /// </summary>
        [PostConstruct]
        public void PostConstruct()
        {
            touchCount = 0;
            touch = new CustomTouch[maxTouches];
            for (int i = 0; i < maxTouches; ++i) {
                touch[i] = new CustomTouch();
            }

			routineRunner.StartCoroutine(Update());
        }

        /// <summary>
        /// Never ends; each pass refreshes once, and yielding null resumes it on the next frame.
        /// </summary>
        private IEnumerator Update() {
        	while(true) {
        		SetTouches();
        		yield return null;
        	}
        }
 
        public void SetTouches()
        {
			if (IsInputTouchDevice()) {             
				// Slots at or above touchCount are not cleared and keep data from earlier frames.
				touchCount = Input.touchCount;

				for (int i = 0; i < Input.touchCount; ++i)
				{
					Touch unityTouch = Input.GetTouch(i);

					touch[i].fingerId = unityTouch.fingerId;
					touch[i].phase = unityTouch.phase;
					touch[i].position = unityTouch.position;
					touch[i].deltaPosition = unityTouch.deltaPosition;
					// Time is summed per frame and zeroed on Began, so a new touch starts at 0;
					// three later frames of 0.02 s give 0.06.
					touch[i].touchTime += unityTouch.deltaTime;

					if( unityTouch.phase == TouchPhase.Began ) {
						touch[i].touchTime = 0;
						touch[i].beganPosition = unityTouch.position;
						touch[i].endedPosition = new Vector2();
					} else if( unityTouch.phase == TouchPhase.Ended || 
							unityTouch.phase == TouchPhase.Canceled ) {
						touch[i].endedPosition = unityTouch.position;
					}

					// distanceRelative scales by screen height: 540 px from the start point on a
					// 1080 px high screen gives 0.5.
					touch[i].distance = Vector2.Distance(touch[i].position, touch[i].beganPosition);
					touch[i].distanceRelative = touch[i].distance / Screen.height;
				}

			} else {

		        // The mouse path is used only on the desktop platforms listed below, editors
		        // included; every other platform reads touches.
		        if ( Input.GetMouseButton(0) )
		        {                    
		            // This block also runs on the press frame; the Down block after it then
		            // overwrites phase, start point, distance and time, so it must stay after this
		            // one.
		            touch[0].position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		            touch[0].distance = Vector2.Distance(touch[0].position, touch[0].beganPosition);
		            touch[0].distanceRelative = touch[0].distance / Screen.height;
		            touch[0].phase = TouchPhase.Moved;
		            touch[0].deltaPosition = touch[0].position - lastMousePosition;
		            touch[0].touchTime += Time.deltaTime;
		            lastMousePosition = touch[0].position;            
		        }

		        if (Input.GetMouseButtonDown(0))
		        {
					touchCount = 1;
		            touch[0].fingerId = 0;
		            touch[0].phase = TouchPhase.Began;
		            touch[0].position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		            touch[0].beganPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		            touch[0].endedPosition = new Vector2();
		            touch[0].distance = 0;
		            touch[0].distanceRelative = 0;
		            touch[0].touchTime = 0;
		        }                

		        if ( Input.GetMouseButtonUp(0) )
		        {
					touchCount = 1;
		            touch[0].fingerId = 0;
		            touch[0].phase = TouchPhase.Ended;
		            touch[0].position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		            touch[0].endedPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		            touch[0].distance = Vector2.Distance(touch[0].position, touch[0].beganPosition);
		            touch[0].distanceRelative = touch[0].distance / Screen.height;
		            // Same sign as the held-button delta: current minus last.
		            touch[0].deltaPosition = touch[0].position - lastMousePosition;
		            touch[0].touchTime += Time.deltaTime;
		        } else if(touch[0].phase == TouchPhase.Ended && touch[0].fingerId != -1) {
		        	Reset();
		        }
		    }         
        }

        /// <summary>
        /// Returns true for every platform not listed, such as Android or iOS.
        /// </summary>
        private bool IsInputTouchDevice ()
        {
            bool returnValue = true;
			if (Application.platform == RuntimePlatform.WindowsEditor ||
				Application.platform == RuntimePlatform.WindowsPlayer ||
				Application.platform == RuntimePlatform.WindowsWebPlayer ||
				Application.platform == RuntimePlatform.OSXEditor ||
				Application.platform == RuntimePlatform.OSXPlayer ||
				Application.platform == RuntimePlatform.OSXWebPlayer ||
				Application.platform == RuntimePlatform.LinuxPlayer) {
                returnValue = false;
            }
            return returnValue;
        }

        private Vector2 lastMousePosition;

        /// <summary>
        /// Only the count and slot 0's fingerId change; the other fields keep their last values.
        /// </summary>
        private void Reset()
        {
            touchCount = 0;
            touch[0].fingerId = -1;
        }

        /// <summary>
        /// index must be 0 to 9; the array has no other bound check.
        /// </summary>
        public CustomTouch GetTouch(int index)
        {
            return touch[index];
        }

    }

    /// <summary>
    /// One touch record; fingerId -1 marks slot 0 as idle after a mouse release.
    /// </summary>
    public class CustomTouch
    {
        public int fingerId = -1;
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
        public Vector2 beganPosition;
        public Vector2 endedPosition;
        public float distance;
        public float distanceRelative;
        public float touchTime;
    }
        

}
