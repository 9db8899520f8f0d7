using UnityEngine;

/// <summary>
/// The tournaments the player can enter, the one being played, and the player's bot as the
/// garage last showed it.
/// </summary>
public class TournmentManager : MonoBehaviour
{
	public static TournmentManager instance;

	public Tournment ladderMatch;
	[HideInInspector]
	public Tournment currentTournment;
	[HideInInspector]
	public float currentPlayerBotWeight;
	[HideInInspector]
	public float currentPlayerBotDamage;

	void Awake()
	{
		instance = this;
	}

	public void SelectTournment(Tournment tournment)
	{
		currentTournment = tournment;
	}
}
