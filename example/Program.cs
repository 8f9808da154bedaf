using System;
using UnityEngine;

static class Program {

	/// <summary>
	/// Position is set before AddComponent, so the component's Awake already sees (x, y, 0). The
	/// GameObject constructor has put the object in Engine.Objects, so it is stepped and printed
	/// from then on.
	/// </summary>
	static T Make<T> (string name, float x, float y) where T : Component, new() {
		var obj = new GameObject (name);
		obj.transform.position = new Vector3 (x, y, 0);
		return obj.AddComponent<T> ();
	}

	static void Main () {
		var doober = Make<Doober> ("DooberPrefab", 0, -500);
		doober.StartingScale = new Vector3 (1, 1, 1);
		doober.gameObject.AddComponent<Rigidbody> ();
		var target = new GameObject ("Target");
		target.transform.position = new Vector3 (300, 200, 0);

		var emitter = Make<DooberEmitter> ("Emitter", 0, 0);
		emitter.Doober = doober.gameObject;
		emitter.Target = target;
		emitter.EmitterSize = new Vector3 (20, 20, 0);
		var falling = Make<DooberEmitter> ("FallingEmitter", -300, 0);
		falling.Doober = doober.gameObject;
		// The chained assignment turns on both Falling and Constant.
		falling.Falling = falling.Constant = true;
		falling.ConstantRate = 1.5f;

		var flyup = new GameObject ("Flyup");
		Make<tk2dTextMesh> ("FlyupMesh", 0, 0).transform.parent = flyup.transform;
		flyup.AddComponent<FlyupText> ().Fire ("+250", new Vector3 (0, 100, 0));

		Make<GreekSyncHiddenAnimation> ("Greek", 100, 0).KillTime = 2;
		// Die runs after the Updates of the first Step whose Time.time reaches 1.5, near the 75th
		// frame.
		Make<HOTweenDeathListener> ("DeathListener", 200, 0).Invoke ("Die", 1.5f);

		var highlight = Make<Highlight> ("Highlight", 0, 0);
		highlight.Origin = new Vector3 (-50, -50, 0);
		highlight.Box = new Vector2 (100, 60);
		highlight.Play ();

		var jiuhua = Make<JiuhuaSyncHiddenAnimation> ("Jiuhua", 0, 300);
		jiuhua.Left = Make<tk2dClippedSprite> ("Left", 0, 0);
		jiuhua.Right = Make<tk2dClippedSprite> ("Right", 0, 0);
		// The parent setter leaves localPosition at (0, 0, 0), so each sprite's world position
		// becomes jiuhua's (0, 300, 0).
		foreach (var sprite in new[] { jiuhua.Left, jiuhua.Right }) {
			sprite.size = new Vector3 (80, 40, 0);
			sprite.transform.parent = jiuhua.transform;
		}

		Make<LinearSwapAnimationDoober> ("Swap", 0, 0).SetTarget (new Vector3 (100, 100, 0));
		var fast = Make<LinearSwapAnimationDoober_Fast> ("SwapFast", 0, 0);
		fast.Duration = 1;
		fast.KillTime = 0.5f;
		fast.SetTarget (new Vector3 (-100, 100, 0));

		var moving = Make<MovingObject> ("Moving", 0, -200);
		moving.Moving = true;
		moving.Speed = 150;
		moving.LeftBorder = -200;
		moving.RightBorder = 200;
		var particles = Make<ParticleSystem> ("Particles", 50, 50);
		particles.duration = 2.5f;
		particles.gameObject.AddComponent<ParticleAutoDestruct> ();

		for (int frame = 1; frame <= 200; frame++) {
			Engine.Step (0.02f);
			if (frame == 1) {
				emitter.Emit (3, 0, new Rect (-100, -100, 200, 200));
				emitter.Emit (4, 2, new Rect (-50, -50, 100, 100));
			}
			if (frame == 130)
				highlight.Stop ();
			// Only frames 25, 50, ... 200 report: eight reports, one every 0.5 s.
			if (frame % 25 > 0)
				continue;
			Console.WriteLine ("t = {0:F1}", Time.time);
			foreach (var obj in Engine.Objects) {
				var t = obj.transform;
				Console.Write ("  {0} at {1} scale {2} z {3:F0}", obj.name, t.position, t.localScale, t.rotation.eulerAngles.z);
				var mesh = obj.GetComponent<tk2dTextMesh> ();
				if (mesh != null)
					Console.Write (" \"{0}\" alpha {1:F2}", mesh.text, mesh.color.a);
				var sprite = obj.GetComponent<tk2dClippedSprite> ();
				if (sprite != null)
					Console.Write (" clip x {0:F2} width {1:F2}", sprite.ClipRect.x, sprite.ClipRect.width);
				Console.WriteLine ();
			}
		}
	}
}
