/*
 * Destroys its object KillTime seconds after Start, using a HOTween sequence.
 */
using UnityEngine;

public class GreekSyncHiddenAnimation : MonoBehaviour {

	public float KillTime;

	// Use this for initialization
	void Start () {
		Holoville.HOTween.Sequence seq = new Holoville.HOTween.Sequence ();

		seq.AppendInterval (KillTime);
		seq.AppendCallback(delegate { Destroy(this.gameObject);});
		seq.Play ();
	}
}
