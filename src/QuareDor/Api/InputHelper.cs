namespace QuareDor.Api {
	using System;

	/// <summary>
	/// Input helper - processing user input
	/// </summary>
	public static class InputHelper {

		/// <summary>
		/// Method for adding Input to actual input
		/// </summary>
		/// <returns>actual Input</returns>
		/// <param name="actualInput">Actual input.</param>
		/// <param name="gameInputEvent">Game input event.</param>
		public static Int32 AddInput(Int32 actualInput, GameInputEvent gameInputEvent) {
			// Events combine with bitwise OR, so adding the same event twice changes nothing.
			return actualInput | (Int32)gameInputEvent;
		}

		/// <summary>
		/// Method for testing, which event occured
		/// </summary>
		/// <returns>returns true if occured, otherwise false</returns>
		/// <param name="actualInput">Actual input.</param>
		/// <param name="gameInputEvent">Game input event.</param>
		public static Boolean CheckInput(Int32 actualInput, GameInputEvent gameInputEvent) {
			
			// An empty input counts as NONE. The mask test below is true only when the input
			// shares a bit with the event.
			if ((actualInput == 0) && (gameInputEvent == GameInputEvent.NONE)) {
				
				return true;
			}
			return (actualInput & (Int32)gameInputEvent) > 0;
		}

		/// <summary>
		/// Method for getting Input
		/// </summary>
		/// <param name="actualInput">Actual input.</param>
		public static GameInputEvent GetInput(Int32 actualInput) {
			// A combined input may cast to a value that matches no single named member.
			return (GameInputEvent)actualInput;
		}
	}
}
