/// <summary>
/// Stores the bot's energy.
/// </summary>
public class BotBattery : BotComponent
{
	public float capacity;
}
