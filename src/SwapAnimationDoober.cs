/*
 * Base class with a single abstract SetTarget taking a world position.
 */
using UnityEngine;

public abstract class SwapAnimationDoober : MonoBehaviour {

	public abstract void SetTarget (Vector3 pos);
}
