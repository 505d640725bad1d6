using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	/// <summary>
	/// No payload, unlike CreateCharacterSignal, which carries one CharacterData.
	/// </summary>
	public class CreateCharactersSignal : Signal {}
}
