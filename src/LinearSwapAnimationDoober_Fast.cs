/*
 * Starts at (750,750,0) rotated 180 degrees and moves to pos while turning upright. The move is
 * linear and lasts Duration; the object then waits KillTime and destroys itself.
 */
using UnityEngine;

public class LinearSwapAnimationDoober_Fast : SwapAnimationDoober {

	public float Duration;
	public float KillTime;

	public override void SetTarget (Vector3 pos)
	{
		transform.position = new Vector3(750,750,0);
		transform.localRotation = Quaternion.Euler(0,0,180);

		Holoville.HOTween.Sequence seq = new Holoville.HOTween.Sequence ();
		seq.Append (Holoville.HOTween.HOTween.To (transform, Duration, new Holoville.HOTween.TweenParms().Prop("position", pos).Prop ("localRotation", Quaternion.Euler (0, 0, 0)).Ease(Holoville.HOTween.EaseType.Linear)));
		// KillTime keeps the object resting at pos before removal.
		seq.AppendInterval (KillTime);
		seq.AppendCallback(delegate{Destroy(this.gameObject);});
		seq.Play ();
	}
}
