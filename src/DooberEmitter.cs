/*
 * Spawns prefab objects near the emitter and starts each one's motion. Emit either spawns them all
 * at once or queues evenly spaced spawn times, which Update drains as they come due; Constant mode
 * spawns one more every ConstantRate seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DooberEmitter : MonoBehaviour {

	public GameObject Doober;
	public Vector3 EmitterSize;
	public bool Falling = false;
	public GameObject Target;
	public Vector3 Velocity;
	public bool Constant;
	public float ConstantRate;

	float LastConstantEmit;

	// Use this for initialization
	void Start () {
		EmitQueue = new Queue<float> ();
	}

	Queue<float> EmitQueue;
	Rect RandRange;

	void Update() {
		if (EmitQueue != null && EmitQueue.Count > 0) {
			// Every queued time that has passed fires in the same frame, using the range from the
			// most recent Emit.
			while (EmitQueue.Count > 0 && EmitQueue.Peek() < Time.time) {
				EmitQueue.Dequeue ();
				EmitDoober (RandRange);
			}
		}

		if (Constant && Time.time > LastConstantEmit + ConstantRate) {
			EmitDoober(new Rect(0,0,0,0));
			LastConstantEmit = Time.time;
		}
	}

	public void Emit(int count, float timespan, Rect randRange)
	{
		RandRange = randRange;
		
		if (timespan == 0) {
			for (int i = 0; i < count; i ++) {
				Debug.Log ("INSTA EMITTING");
				EmitDoober(randRange);
			}
		} else {
			float current = Time.time;
			// For example, count 4 over 2 seconds queues t, t+0.5, t+1 and t+1.5.
			float delta = timespan/count;
			for (int i = 0; i < count; i ++) {
				EmitQueue.Enqueue(current);
				current += delta;
			}

		}

	}

	public void EmitTest()
	{
	}

	public void EmitDoober(Rect randRange)
	{
		// The offset is random within EmitterSize on each axis, shifted a further 10 units toward
		// negative z.
		GameObject spawned = (GameObject)Instantiate (Doober, transform.position + new Vector3 (UnityEngine.Random.value * EmitterSize.x, UnityEngine.Random.value * EmitterSize.y, UnityEngine.Random.value * EmitterSize.z-10), Doober.transform.rotation);

		Doober doob = spawned.GetComponent<Doober> ();
		
		if (Falling) {

			doob.UseGravity ();


		} else {
			doob.UseTarget (Target, randRange);
		}
	}
}
