using UnityEngine;

/// <summary>
/// Centres a list on the entry the gamepad focuses. ListWidget removes it when no gamepad is
/// connected; with one, lists here do not scroll, so it has nothing to move.
/// </summary>
public class UICenterOnSelect : MonoBehaviour
{
}
