// Stand-in for NGUI: turns its transform from one set of angles to another.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.eulerAngles = Vector3.Lerp(from, to, factor);
	}
}
