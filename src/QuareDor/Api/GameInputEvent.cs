namespace QuareDor.Api {
	using System;

	/// <summary>
	/// Movement directions, combined as flags into one int of input.
	/// </summary>
	[Flags]
	public enum GameInputEvent {
		NONE = 0,
		MOVE_UP = 1,
		MOVE_DOWN = 2,
		MOVE_LEFT = 4,
		MOVE_RIGHT = 8
	}
}
