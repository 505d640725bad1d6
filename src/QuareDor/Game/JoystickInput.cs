/*
 * Stores the latest value dispatched on GameInputSignal; GetInput keeps returning it until a new
 * dispatch.
 */
using QuareDor;

namespace QuareDor.Game
{
	public class JoystickInput : IInput{
		
		int input;

		public JoystickInput ()
		{
			
		}

		[Inject]
		public GameInputSignal gameInputSignal {get; set;}
		
		[PostConstruct]
		public void PostConstruct()
		{
			// The listener is added after injection, because gameInputSignal is null inside the
			// constructor.
			gameInputSignal.AddListener(OnInput);
		}

		void OnInput(int input)
		{
			this.input = input;
		}
		
		public int GetInput()
		{
			return input;
		}
	}
}
