using UnityEngine;

public class ParticleAutoDestruct : MonoBehaviour {

	private ParticleSystem psys;

	// Use this for initialization
	void Start () {
		psys = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// Destroys the object once every particle has died; objects with no ParticleSystem never
		// do.
		if (psys != null && !psys.IsAlive() ) {
			Destroy(gameObject);

		}
	}
}
