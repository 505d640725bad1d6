/*
 * Polls a gamepad every frame from a coroutine started in PostConstruct. When the left stick is
 * pushed past 0.3 magnitude, its angle from the right axis picks one of four moves; otherwise the
 * first pressed d-pad button picks the move. GetInput returns the flags from the latest frame.
 */
using UnityEngine;
using System.Collections;
using QuareDor;
using QuareDor.Api;

namespace QuareDor.Game{
	public class ControllerInput : IInput {
		
		float angle;
		float x;
		float y;
		/// <summary>
		/// Holds the move flags from the latest polled frame and is read back by GetInput.
		/// </summary>
		int input;
		
		float constraintMin = 0.5f;
		float constraintMax = 0.5f;
		
		Vector2 direction = new Vector2();
		
		PadController padC = new PadController();

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		[PostConstruct]
		public void PostConstruct()
		{
			// The pad controller is started before the polling loop, which calls its Update on
			// every pass.
			padC.Start();
			routineRunner.StartCoroutine(Update());
		}

		IEnumerator Update ()
		{
			while(true)
			{
				// Input is cleared at the start of every frame, so releasing the stick or buttons
				// stops movement on the next poll.
				input = 0;
				
				padC.Update();
				if (padC.PadCount() > 0)
				{
					x = padC.getAnalog(ControllerAnalogs.LEFTX);
					y = padC.getAnalog(ControllerAnalogs.LEFTY);
					
					direction.Set(x,y);
					
					if(direction.magnitude > 0.3f)
					{
						// Vector2.Angle returns 0 to 180 degrees without a sign, so the sign of y
						// separates up from down. For example, the stick at (0, -0.8) has
						// magnitude 0.8 and an angle of 90, and y < 0 gives MOVE_UP.
						angle = Vector2.Angle(Vector2.right, direction);
						
						if(angle < 45)
						{
							input = InputHelper.AddInput(input, GameInputEvent.MOVE_RIGHT);
						}
						else if(angle > 135)
						{
							input = InputHelper.AddInput(input, GameInputEvent.MOVE_LEFT);
						}
						else if(angle > 45 && angle < 135 && y < 0)
						{
							input = InputHelper.AddInput(input, GameInputEvent.MOVE_UP);
						}
						else if(angle > 45 && angle < 135 && y > 0)
						{
							input = InputHelper.AddInput(input, GameInputEvent.MOVE_DOWN);
						}
					}
					else if (padC.isDown(ControllerButtons.RIGHT))
					{
						input = InputHelper.AddInput(input, GameInputEvent.MOVE_RIGHT);
					}
					else if (padC.isDown(ControllerButtons.LEFT))
					{
						input = InputHelper.AddInput(input, GameInputEvent.MOVE_LEFT);
					}
					else if (padC.isDown(ControllerButtons.UP))
					{
						input = InputHelper.AddInput(input, GameInputEvent.MOVE_UP);
					}
					else if (padC.isDown(ControllerButtons.DOWN))
					{
						input = InputHelper.AddInput(input, GameInputEvent.MOVE_DOWN);
					}
				}
				yield return null;
			}
		}
		
		public int GetInput()
		{
			return input;
		}
		
	}
}
