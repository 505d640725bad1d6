/*
 * Which popup UiPopUpView draws; NONE and SETTINGS draw nothing there.
 */
namespace QuareDor
{
	public enum PopUpType
	{
		NONE,
		PAUSE,
		PAUSE_SHOP,
		LEVEL_COMPLETED,
		LEVEL_FAILED,
		ERROR,
		SUCCESS,
		TUTORIAL,
		EVERYPLAY,
		HELP,
		SETTINGS
	}
}
