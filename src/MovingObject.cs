/*
 * Scrolls the object horizontally at Speed units per second while Moving, wrapping to the opposite
 * border when it passes one.
 */
using UnityEngine;

public class MovingObject : MonoBehaviour {

	public bool Moving;
	
	public bool LeftDirection;
	public float LeftBorder, RightBorder;
	public float Speed;

	// Update is called once per frame
	void Update () {
		if (Moving) {
			Vector3 pos = transform.position;

			if (LeftDirection) {
				pos.x -= Time.deltaTime*Speed;

				// The wrap snaps exactly to the far border, dropping any overshoot.
				if (pos.x < LeftBorder) {
					pos.x = RightBorder;
				}

			} else {
				pos.x += Time.deltaTime*Speed;

				if (pos.x > RightBorder) {
					pos.x = LeftBorder;
				}
			}
				transform.position = pos;


		}
	}
}
