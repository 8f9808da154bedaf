/*
 * Moves a spawned object with HOTween and then destroys it, calling OnDie first. After spawning, a
 * caller chooses one of two motions: UseGravity drifts the object downward while it spins and
 * schedules Die after DeathTimer seconds; UseTarget bursts it out to a random nearby point and
 * then flies it to a target, dying when the sequence ends.
 */
using UnityEngine;

public class Doober : MonoBehaviour {

	public GameObject DeathObject;
	public float DeathTimer = 1;
	public Vector3 StartingScale;
	
	public System.Action OnDie;

	Holoville.HOTween.Sequence seq;

	// Use this for initialization
	void Start () {
	
	}

	void Update() {

	}

	public void UseGravity ()
	{
		if (GetComponent<Rigidbody> () != null) {
			GetComponent<Rigidbody> ().isKinematic = true;
			GetComponent<Rigidbody> ().useGravity = false;
		}
		// Both tweens are relative: the object sinks 3000 units over 30 seconds and its z rotation
		// loops forever, so Die after DeathTimer ends them when DeathTimer is under 30.
		Holoville.HOTween.HOTween.To (transform, 30.0f, new Holoville.HOTween.TweenParms ().Prop ("position", new Vector3 (0, -3000, 0),true).Ease(Holoville.HOTween.EaseType.Linear));
		Holoville.HOTween.HOTween.To (transform, 30.0f, new Holoville.HOTween.TweenParms ().Prop ("rotation", new Vector3 (0, 0, Random.Range (-360, 360))*3,true).Ease(Holoville.HOTween.EaseType.Linear).Loops (-1));
		Invoke ("Die", DeathTimer);
	}

	public void UseTarget(GameObject target, Rect randRange) {
		if (GetComponent<Rigidbody> () != null) {
			GetComponent<Rigidbody> ().useGravity = false;
			GetComponent<Rigidbody> ().isKinematic = true;
		}

		Vector3 start = transform.position;

		start.x += Random.Range (randRange.xMin, randRange.xMax);
		start.y += Random.Range (randRange.yMin, randRange.yMax);

		float scale = 1;

		// Integer Random.Range excludes 10, so val is 0 to 9. That gives scale 1 for 0 to 4, 1.5
		// for 5 to 8 and 2 for 9, which is 50, 40 and 10 percent.
		int val = Random.Range (0, 10);

		if (val < 5) {
			scale = 1f;
		} else if (val < 9) {
			scale = 1.5f;
		} else if (val < 10) {
			scale = 2f;
		}
		
		transform.localScale = new Vector3 (StartingScale.x*scale, StartingScale.y*scale, StartingScale.z*scale);

		seq = new Holoville.HOTween.Sequence ();

		seq.Append (Holoville.HOTween.HOTween.To (transform, .5f, new Holoville.HOTween.TweenParms ().Prop ("position", start).Ease (Holoville.HOTween.EaseType.EaseOutQuad)));
		// The target position is read once, here; if the target moves later, the flight still ends
		// at its old spot.
		seq.Append (Holoville.HOTween.HOTween.To (transform, .5f, new Holoville.HOTween.TweenParms ().Prop ("position", target.transform.position).Ease (Holoville.HOTween.EaseType.EaseInQuad)));
		
		seq.AppendCallback(delegate {
			Die();
		});
		seq.Play ();
	}

	/// <summary>
	/// Killing seq stops its tweens and its Die callback from acting on this destroyed object.
	/// </summary>
	void OnDestroy()
	{
		OnDie = null;

		if (seq != null) {
			seq.Kill ();
		}
	}

	public void Die() {
		if (OnDie != null)
			OnDie ();


		if (gameObject != null)
			Destroy (gameObject);
	}
}
