/*
 * Shows text at a position, tweens it upward over 2 seconds while fading its alpha from 1 to 0,
 * and then destroys it. SmallMode uses a 5-unit rise at 0.3 scale instead of a 50-unit rise.
 */
using UnityEngine;

public class FlyupText : MonoBehaviour {

	tk2dTextMesh txtMesh;
	public bool SmallMode;
	void Awake(){txtMesh = this.gameObject.GetComponentInChildren<tk2dTextMesh> ();}

	float fade;

	/// <summary>
	/// HOTween drives Fade; each set recolors the text white with that alpha and commits the mesh.
	/// </summary>
	public float Fade
	{
		set
		{
			fade = value;
			if(txtMesh != null)
			{
				txtMesh.color = new Color(1,1,1,fade);
				txtMesh.Commit();
			}


		}
		get
		{
			return fade;
		}
	}

	public void Fire (string text, Vector3 pos) {
		fade = 1;
		txtMesh.text = text;
		txtMesh.Commit ();
		transform.position = pos;
		if (SmallMode) {
			Holoville.HOTween.HOTween.To (transform, 2, new Holoville.HOTween.TweenParms ().Prop ("position", new Vector3 (0, 5, 0),true));
			txtMesh.scale = new Vector3(.3f,.3f,.3f);
		} else {
			Holoville.HOTween.HOTween.To (transform, 2, new Holoville.HOTween.TweenParms ().Prop ("position", new Vector3 (0, 50, 0),true));
		}
		Holoville.HOTween.HOTween.To (this, 2, new Holoville.HOTween.TweenParms ().Prop ("Fade", 0).OnComplete(delegate {
			Destroy(this.gameObject);
		}));
	}
}
