// Stand-in for NGUI: marks an object that keyboard and gamepad focus can move to.
using UnityEngine;

public class UIKeyNavigation : MonoBehaviour
{
}
