/*
 * Starts at (750,750,0) rotated 180 degrees, then over 1.5 seconds moves to pos while turning
 * upright, and then destroys itself.
 */
using UnityEngine;

public class LinearSwapAnimationDoober : SwapAnimationDoober {

	public override void SetTarget (Vector3 pos)
	{
			transform.position = new Vector3(750,750,0);
			transform.localRotation = Quaternion.Euler(0,0,180);
			Holoville.HOTween.HOTween.To(this.transform, 1.5f, new Holoville.HOTween.TweenParms().Prop("position", pos).Prop ("localRotation", Quaternion.Euler (0, 0, 0)).OnComplete(delegate{Destroy(this.gameObject);}));
	}
}
