using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Tests {

	static T Make<T> (string name = "Test") where T : Component, new() {
		return new GameObject (name).AddComponent<T> ();
	}

	/// <summary>
	/// The step count is rounded because seconds / 0.02f is not exact in float; Run(0.9f) gives 45
	/// steps.
	/// </summary>
	static void Run (float seconds) {
		for (int i = 0; i < System.Math.Round (seconds / 0.02f); i++)
			Engine.Step (0.02f);
	}

	/// <summary>
	/// Only x and y are compared, and the squared distance must stay under 0.25, which means within
	/// 0.5 units.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) {
		var difference = expected - actual;
		Assert.True (difference.x * difference.x + difference.y * difference.y < 0.25f, actual + " is not " + expected);
	}

	/// <summary>
	/// Instantiate names copies with "(Clone)", and a destroyed object leaves Engine.Objects, so
	/// this counts live copies only.
	/// </summary>
	static GameObject[] Clones (string name) {
		return Engine.Objects.Where (o => o.name == name + "(Clone)").ToArray ();
	}

	[Fact]
	public void UseGravitySinksTurnsAndDiesAtDeathTimer () {
		var doober = Make<Doober> ();
		var body = doober.gameObject.AddComponent<Rigidbody> ();
		bool died = false;
		doober.OnDie = () => died = true;
		doober.UseGravity ();
		Assert.True (body.isKinematic && !body.useGravity);
		Run (0.9f);
		// After 0.9 s the doober is expected to have sunk 90 units straight down.
		Near (new Vector3 (0, -90, 0), doober.transform.position);
		// The z angle divided by 3 and by 0.9/30 must come out as a whole number from -360 to 359;
		// for example, z = 9 gives 100.
		float angle = doober.transform.rotation.eulerAngles.z / 3 / (0.9f / 30);
		Assert.InRange (angle, -360, 359);
		Assert.Equal (System.Math.Round (angle), angle, 2);
		Assert.False (died);
		// Death is expected between 0.9 and 1.1 s. doober == null uses the overloaded equality,
		// which counts a destroyed object as null.
		Run (0.2f);
		Assert.True (died && doober == null);
	}

	[Fact]
	public void UseTargetFliesToTheTargetInAboutASecondThenDies () {
		var doober = Make<Doober> ();
		doober.StartingScale = new Vector3 (2, 2, 2);
		var body = doober.gameObject.AddComponent<Rigidbody> ();
		var target = new GameObject ("Target");
		target.transform.position = new Vector3 (100, 200, 0);
		Vector3? arrived = null;
		doober.OnDie = () => arrived = doober.transform.position;
		doober.UseTarget (target, new Rect (-10, -10, 20, 20));
		Assert.True (body.isKinematic && !body.useGravity);
		// A start scale of 2 may come out as 2, 3 or 4.
		Assert.Contains (doober.transform.localScale.x, new[] { 2f, 3f, 4f });
		Run (0.5f);
		// Half a second in, x stays within the rect's -10 to 10, with 0.5 of slack.
		Assert.InRange (doober.transform.position.x, -10.5f, 10.5f);
		Run (0.4f);
		Assert.Null (arrived);
		Run (0.2f);
		// OnDie records where the doober was when it died, which must be the target, between 0.9
		// and 1.1 s.
		Near (target.transform.position, arrived.Value);
		Assert.True (doober == null);
	}

	[Fact]
	public void EmitSpawnsABurstAtOnceAndASpreadOneByOne () {
		var emitter = Make<DooberEmitter> ();
		emitter.Doober = Make<Doober> ("Emitted").gameObject;
		emitter.Target = new GameObject ("Target");
		emitter.Target.transform.position = new Vector3 (100, 100, 0);
		// One step first, so every Start has run before Emit.
		Run (0.02f);
		emitter.Emit (3, 0, new Rect ());
		var burst = Clones ("Emitted");
		Assert.Equal (3, burst.Length);
		// The burst of 3 appears at once, while this Emit adds clones gradually: 4 in all after
		// 0.4 s and 5 after 0.6 s.
		emitter.Emit (4, 2, new Rect ());
		Run (0.4f);
		Assert.Equal (4, Clones ("Emitted").Length);
		Run (0.2f);
		Assert.Equal (5, Clones ("Emitted").Length);
		Run (0.5f);
		// After 1.1 s the burst is destroyed, but each GameObject still holds its transform. Its
		// last position can therefore be read, and it must be the target.
		Assert.All (burst, doober => Assert.True (doober == null));
		Assert.All (burst, doober => Near (emitter.Target.transform.position, doober.transform.position));
	}

	[Fact]
	public void ConstantEmissionSpawnsOneEachRateAndFallingDoobersFall () {
		var emitter = Make<DooberEmitter> ();
		emitter.Doober = Make<Doober> ("Constant").gameObject;
		// A death timer of 10 s keeps every clone alive through the test.
		emitter.Doober.GetComponent<Doober> ().DeathTimer = 10;
		emitter.Falling = emitter.Constant = true;
		emitter.ConstantRate = 0.5f;
		// Waiting for the first clone makes the counts below relative to it: at a rate of 0.5, one
		// clone 0.4 s later and three at 1.2 s.
		while (Clones ("Constant").Length == 0)
			Run (0.02f);
		Run (0.4f);
		Assert.Single (Clones ("Constant"));
		Run (0.8f);
		Assert.Equal (3, Clones ("Constant").Length);
		Assert.All (Clones ("Constant"), doober => Assert.True (doober.transform.position.y < -1));
	}

	[Theory]
	[InlineData (false, 50)]
	[InlineData (true, 5)]
	public void FireRisesFadesAndGoes (bool small, float rise) {
		// Small mode is expected to rise 5 units and end at text scale 0.3, while normal mode
		// rises 50 and ends at 0.
		var flyup = new GameObject ("Flyup");
		var mesh = Make<tk2dTextMesh> ();
		mesh.transform.parent = flyup.transform;
		var text = flyup.AddComponent<FlyupText> ();
		text.SmallMode = small;
		text.Fire ("+10", new Vector3 (5, 10, 0));
		Assert.Equal ("+10", mesh.text);
		Run (1);
		// After 1 s the alpha is expected between 0.2 and 0.3, and 0 once the text is gone.
		Assert.InRange (mesh.color.a, 0.2f, 0.3f);
		Run (1.1f);
		Near (new Vector3 (5, 10 + rise, 0), flyup.transform.position);
		Assert.Equal (0, mesh.color.a);
		Assert.Equal (small ? 0.3f : 0, mesh.scale.x);
		// The mesh is on a child of flyup, and killing an object kills its children, so both read
		// as null.
		Assert.True (text == null && mesh == null);
	}

	[Fact]
	public void GreekSyncHiddenAnimationGoesKillTimeAfterStart () {
		var greek = Make<GreekSyncHiddenAnimation> ();
		// KillTime 1 means alive at 1 s and gone by 1.1 s.
		greek.KillTime = 1;
		Run (1);
		Assert.True (greek != null);
		Run (0.1f);
		Assert.True (greek == null);
	}

	[Fact]
	public void DeathListenerDiesWhenInvokedByName () {
		var listener = Make<HOTweenDeathListener> ();
		// The engine looks Die up by name and calls it 0.5 s later, after that step's Updates.
		listener.Invoke ("Die", 0.5f);
		Run (0.4f);
		Assert.True (listener != null);
		Run (0.2f);
		Assert.True (listener == null);
	}

	[Fact]
	public void HighlightGoesRoundTheBoxUntilStopped () {
		var highlight = Make<Highlight> ();
		highlight.Origin = new Vector3 (10, 0, 0);
		highlight.Box = new Vector2 (100, 50);
		highlight.Play ();
		// Each 0.25 s step is expected to end on the next corner of the 100 by 50 box from Origin,
		// so one lap takes 1 s.
		foreach (var corner in new[] { new Vector3 (110, 0, 0), new Vector3 (110, 50, 0), new Vector3 (10, 50, 0), new Vector3 (10, 0, 0), new Vector3 (110, 0, 0) }) {
			Engine.Step (0.25f);
			Near (corner, highlight.transform.localPosition);
		}
		Run (0.1f);
		// Going 0.1 s into the next lap along the 50-unit side gives 0.1 / 0.25 × 50 = 20, so Stop
		// holds (110, 20).
		highlight.Stop ();
		var stopped = highlight.transform.localPosition;
		Near (new Vector3 (110, 20, 0), stopped);
		Run (0.5f);
		Assert.Equal (stopped, highlight.transform.localPosition);
		// After Play, the box shrinks to 20 by 20 and Play is called again. One step followed by
		// Stop must then leave the highlight on the new box's first corner, (30, 0).
		highlight.Play ();
		highlight.Box = new Vector2 (20, 20);
		highlight.Play ();
		Engine.Step (0.25f);
		highlight.Stop ();
		Run (0.5f);
		Near (new Vector3 (30, 0, 0), highlight.transform.localPosition);
	}

	[Fact]
	public void JiuhuaSlidesApartAndClipsAwayThenGoes () {
		var jiuhua = Make<JiuhuaSyncHiddenAnimation> ();
		jiuhua.Left = Make<tk2dClippedSprite> ();
		jiuhua.Right = Make<tk2dClippedSprite> ();
		foreach (var sprite in new[] { jiuhua.Left, jiuhua.Right }) {
			// With 40 by 20 sprites, after one step Left is expected at (20, -10): half the width
			// across and half the height down.
			sprite.size = new Vector3 (40, 20, 0);
			sprite.transform.parent = jiuhua.transform;
		}
		Run (0.02f);
		Near (new Vector3 (20, -10, 0), jiuhua.Left.transform.localPosition);
		// After 1.12 s Left has moved 40 left and Right is at 60. Left's clip x is 1, Right's clip
		// width is 0, and the parent and both child sprites are destroyed.
		Run (1.1f);
		Near (new Vector3 (-20, -10, 0), jiuhua.Left.transform.localPosition);
		Near (new Vector3 (60, -10, 0), jiuhua.Right.transform.localPosition);
		Assert.Equal (1, jiuhua.Left.ClipRect.x);
		Assert.Equal (0, jiuhua.Right.ClipRect.width);
		Assert.True (jiuhua == null && jiuhua.Left == null && jiuhua.Right == null);
	}

	[Fact]
	public void SwapFliesFromItsCornerUnturningToTheTarget () {
		SwapAnimationDoober swap = Make<LinearSwapAnimationDoober> ();
		swap.SetTarget (new Vector3 (100, 50, 0));
		// Right after SetTarget the swap stands at (750, 750), turned 180 degrees. It is expected
		// to arrive unturned between 1.4 and 1.6 s and then be destroyed.
		Near (new Vector3 (750, 750, 0), swap.transform.position);
		Assert.Equal (180, swap.transform.rotation.eulerAngles.z);
		Run (1.4f);
		Assert.True (swap != null);
		Run (0.2f);
		Near (new Vector3 (100, 50, 0), swap.transform.position);
		Assert.Equal (0, swap.transform.rotation.eulerAngles.z);
		Assert.True (swap == null);
	}

	[Fact]
	public void FastSwapIsLinearAndLingersKillTime () {
		var fast = Make<LinearSwapAnimationDoober_Fast> ();
		fast.Duration = 1;
		fast.KillTime = 0.5f;
		fast.SetTarget (new Vector3 (50, 150, 0));
		Run (0.5f);
		// With Duration 1 and linear motion, halfway from (750, 750) to (50, 150) after 0.5 s is
		// (400, 450).
		Near (new Vector3 (400, 450, 0), fast.transform.position);
		Run (0.9f);
		Near (new Vector3 (50, 150, 0), fast.transform.position);
		// It stays at the target until Duration plus KillTime, 1.5 s.
		Assert.True (fast != null);
		Run (0.2f);
		Assert.True (fast == null);
	}

	[Fact]
	public void MovingObjectScrollsAndWraps () {
		MovingObject Mover (float x, bool leftDirection, bool moving) {
			var mover = Make<MovingObject> ();
			mover.transform.position = new Vector3 (x, 0, 0);
			mover.LeftDirection = leftDirection;
			mover.Moving = moving;
			mover.Speed = 100;
			mover.LeftBorder = -100;
			mover.RightBorder = 100;
			return mover;
		}
		var right = Mover (90, false, true);
		var left = Mover (-90, true, true);
		var still = Mover (0, false, false);
		// Speed 100 for 0.06 s moves 6 units, so 90 becomes 96. Another 6 would pass the border at
		// 100, and the object is expected to wrap to the opposite border.
		Run (0.06f);
		Near (new Vector3 (96, 0, 0), right.transform.position);
		Near (new Vector3 (-96, 0, 0), left.transform.position);
		Run (0.06f);
		Near (new Vector3 (-100, 0, 0), right.transform.position);
		Near (new Vector3 (100, 0, 0), left.transform.position);
		Near (new Vector3 (0, 0, 0), still.transform.position);
	}

	[Fact]
	public void ParticleAutoDestructGoesWhenItsParticlesDie () {
		var particles = Make<ParticleSystem> ();
		particles.duration = 0.5f;
		var autoDestruct = particles.gameObject.AddComponent<ParticleAutoDestruct> ();
		// With a duration of 0.5, the object is alive at 0.4 s and gone by 0.6 s.
		Run (0.4f);
		Assert.True (autoDestruct != null);
		Run (0.2f);
		Assert.True (autoDestruct == null);
	}

	[Fact]
	public void NullChecksAndDestroyBeforeArrivalHold () {
		var early = Make<Doober> ();
		var bare = Make<Doober> ();
		bool earlyDied = false, bareDied = false;
		early.OnDie = () => earlyDied = true;
		bare.OnDie = () => bareDied = true;
		// Both targets are at the origin with an empty rect.
		early.UseTarget (new GameObject ("Target"), new Rect ());
		bare.UseTarget (new GameObject ("Target"), new Rect ());
		var lone = Make<ParticleAutoDestruct> ();
		Run (0.5f);
		// Destroying the object before arrival is expected to skip OnDie. Meanwhile the untouched
		// doober dies, and a ParticleAutoDestruct with no ParticleSystem stays.
		Object.Destroy (early.gameObject);
		Run (1);
		Assert.False (earlyDied);
		Assert.True (bareDied && bare == null);
		Assert.True (lone != null);
	}
}
