/*
 * Declares a signal type whose listeners receive one CharacterData value.
 */
using strange.extensions.signal.impl;

namespace QuareDor.Game
{
	public class CreateCharacterSignal : Signal<CharacterData> {}
}
