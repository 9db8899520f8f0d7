/// <summary>
/// Refills the bot's energy.
/// </summary>
public class BotEnergyGenerator : BotComponent
{
	public float generationFactor;
}
