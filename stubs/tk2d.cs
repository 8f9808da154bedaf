// Stand-ins for the 2D Toolkit's text mesh and clipped sprite, a renderer that is not to be had
// here: nothing is drawn, so the values set are the result.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text;
	public Color color;
	public Vector3 scale;

	public void Commit () {
	}
}

public class tk2dClippedSprite : MonoBehaviour {
	public Vector3 size;
	public Rect ClipRect;

	public Bounds GetBounds () {
		return new Bounds { size = size };
	}
}
