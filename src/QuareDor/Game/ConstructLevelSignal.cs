using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// No payload; ConstructLevelCommand reads its layout from injected ILevelData.
	/// </summary>
	public class ConstructLevelSignal : Signal {}
}
