/// <summary>
/// Wheels, tracks and the like: how fast the bot goes and how much it carries.
/// </summary>
public class BotMovementSystem : BotComponent
{
	public float topSpeed;
	public float weightCapacity;
	/// <summary>
	/// Multiplies the speed while the bot weighs more than the capacity.
	/// </summary>
	public float overweightSpeedValue;
}
