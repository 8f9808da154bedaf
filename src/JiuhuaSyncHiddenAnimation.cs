/*
 * Plays a one-second split reveal. Progress tweens from 0 to 1, sliding Left to the left and Right
 * to the right by their own widths while clipping each away, and then the object destroys itself.
 */
using UnityEngine;

public class JiuhuaSyncHiddenAnimation : MonoBehaviour {

	public tk2dClippedSprite Left;
	public tk2dClippedSprite Right;

	private float progress;

	// Use this for initialization
	void Start () {

		float dur = 1f;
		Left.transform.localPosition = new Vector3 (Left.GetBounds ().size.x / 2, -Left.GetBounds ().size.y / 2, 0);
		// This is the Progress 0 layout: each sprite is offset right by half its width and down by
		// half its height. Right sits 0.1 lower on z.
		Right.transform.localPosition = new Vector3 (Right.GetBounds ().size.x / 2, -Right.GetBounds ().size.y / 2,-.1f);
		Holoville.HOTween.HOTween.To (this, dur, new Holoville.HOTween.TweenParms ().Prop ("Progress", 1.0f).OnComplete(delegate {Destroy(this.gameObject);}));
	}
	

	public float Progress
	{
		get{
			return progress;
		}
		set{
			progress = value;
			// At 0.5, Left moves half its width left and is clipped from x 0.5, while Right moves
			// half its width right and is clipped to width 0.5.
			Left.transform.localPosition = new Vector3 (Left.GetBounds ().size.x / 2 -  Left.GetBounds ().size.x * progress, -Left.GetBounds ().size.y / 2, 0);
			Right.transform.localPosition = new Vector3 (Right.GetBounds ().size.x / 2 + Right.GetBounds ().size.x * progress, -Right.GetBounds ().size.y / 2, -.1f);


			Left.ClipRect = new Rect (progress, 0, 1,1);
			Right.ClipRect = new Rect (0, 0, 1-progress,1);
		


		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
