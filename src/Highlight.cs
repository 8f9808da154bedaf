using UnityEngine;

/// <summary>
/// Moves the object around a rectangle of size Box starting at Origin, looping forever. Each edge
/// takes 0.25 s, so one lap takes 1 s.
/// </summary>
public class Highlight : MonoBehaviour {

	Holoville.HOTween.Sequence Anim;

	public Vector3 Origin;

	Vector2 box;

	float edgeDuration = .25f;

	/// <summary>
	/// Each set kills the old looping sequence and builds a new one. Set Box before Play or
	/// Stop, because Anim is null until then.
	/// </summary>
	public Vector2 Box{
		set{
			box = value;
			transform.localPosition = new Vector3(Origin.x, Origin.y, Origin.z);
			if (Anim != null)
				Anim.Kill ();
			Anim = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().Loops(-1));

			// Right, then up, then left, then back to Origin, all in local space.
			Anim.Append(Holoville.HOTween.HOTween.To(this.transform, edgeDuration, new Holoville.HOTween.TweenParms().Ease(Holoville.HOTween.EaseType.Linear).Prop("localPosition", new Vector3(Origin.x+value.x, Origin.y, Origin.z))));
			Anim.Append(Holoville.HOTween.HOTween.To(this.transform, edgeDuration, new Holoville.HOTween.TweenParms().Ease(Holoville.HOTween.EaseType.Linear).Prop("localPosition", new Vector3(Origin.x+value.x, Origin.y+value.y, Origin.z))));
			Anim.Append(Holoville.HOTween.HOTween.To(this.transform, edgeDuration, new Holoville.HOTween.TweenParms().Ease(Holoville.HOTween.EaseType.Linear).Prop("localPosition", new Vector3(Origin.x, Origin.y+value.y, Origin.z))));
			Anim.Append(Holoville.HOTween.HOTween.To(this.transform, edgeDuration, new Holoville.HOTween.TweenParms().Ease(Holoville.HOTween.EaseType.Linear).Prop("localPosition", new Vector3(Origin.x, Origin.y, Origin.z))));
		}
		get{
			return box;
		}
	}

	public void Play()
	{
		Anim.Restart ();

	}

	public void Stop()
	{
		Anim.Pause ();
	}

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
