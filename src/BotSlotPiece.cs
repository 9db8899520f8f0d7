/// <summary>
/// A weapon or passive piece fitted in one of the core's slots.
/// </summary>
public class BotSlotPiece : BotComponent
{
	public enum PiecePositioning
	{
		frontal,
		top,
		lateral
	}

	/// <summary>
	/// Where the piece can be fitted (Garage.PiecePositionMatch).
	/// </summary>
	public PiecePositioning[] positions;
	public float impactDamage;
	public float continuousDamage;
	/// <summary>
	/// Seconds between two hits of continuous damage; must not be 0 when there is continuous damage.
	/// </summary>
	public float continuousDamageInterval;
	public float explosionDamage;
	public float impulseForce;
	public int totalProjectiles;
}
