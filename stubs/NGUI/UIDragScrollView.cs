// Stand-in for NGUI: lets a drag on its object scroll the list it sits in; nothing scrolls here.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
