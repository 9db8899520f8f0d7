/// <summary>
/// Holds one snapshot of controller input: sticks and triggers as floats, and buttons, d-pad and
/// pause as bools, all starting at zero or false.
/// </summary>
public class ControllerPacket
{
	public float leftStickX = 0;
	public float leftStickY = 0;
	public float rightStickX = 0;
	public float rightStickY = 0;
	
	public bool leftAsDown = false;
	public bool rightAsDown = false;
	
	//ABXY
	public bool butX = false;
	public bool butY = false;
	public bool butA = false;
	public bool butB = false;
	//PAD
	public bool up = false;
	public bool down = false;
	public bool left = false;
	public bool right = false;
	//Buttons                  
	public bool leftTop = false;
	public float leftTrigger = 0.0f;
	public bool rightTop = false;
	public float rightTrigger = 0.0f;
	public bool pause = false;
	
	/// <summary>
	/// Every field is a value type, so MemberwiseClone gives a fully independent copy.
	/// </summary>
	public ControllerPacket Copy()
	{
		return (ControllerPacket)MemberwiseClone();
	}
}
