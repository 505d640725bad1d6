/// <summary>
/// One pad's buttons, directions, sticks and triggers as PadController reads them in a frame.
/// </summary>
public class ControllerPacket
{
	public bool butX, butY, butA, butB;
	public bool leftTop, rightTop;
	public bool leftAsDown, rightAsDown;
	public bool up, down, left, right;
	public bool pause;
	public float leftStickX, leftStickY, rightStickX, rightStickY;
	public float leftTrigger, rightTrigger;

	public ControllerPacket Copy()
	{
		return (ControllerPacket)MemberwiseClone();
	}
}
