/*
 * Destroys its own GameObject when its Die method runs.
 */
using UnityEngine;

public class HOTweenDeathListener : MonoBehaviour {

	void Die() {
		Destroy (gameObject);
	}
}
