using UnityEngine;

/// <summary>
/// The prefab of a computer-controlled bot, as a ladder row and a tournament hold it.
/// </summary>
public class BotInformationPrefab : MonoBehaviour
{
}
