// Stands in for the Unity engine (UnityEngine): colliders, rigidbodies and a small physics step that moves bodies by
// their velocity and sends trigger messages (2D and 3D) and OnCollisionEnter/Exit2D for overlapping colliders, plus
// Physics2D.Raycast. As in Unity, a pair only reports when one side has a Rigidbody/Rigidbody2D (on itself or a parent).
// Gravity is not applied (there is no collision response to stop a falling body).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Collider : Component {
	[SerializeField] bool m_Enabled = true;
	public bool isTrigger;
	public Collider() { Physics2D.all.Add(this); }
	public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	public Rigidbody attachedRigidbody { get { for (var t = transform; t != null; t = t.parent) { var r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
}
public class BoxCollider : Collider {
	public Vector3 center, size = Vector3.one;
	public override Bounds bounds { get { return Physics2D.Box(transform, center, size); } }
}
public class Collider2D : Behaviour {
	public bool isTrigger;
	public Vector2 offset;
	public Collider2D() { Physics2D.all.Add(this); }
	public virtual Bounds bounds { get { return Physics2D.Box(transform, offset, Vector3.zero); } }
	public Rigidbody2D attachedRigidbody { get { for (var t = transform; t != null; t = t.parent) { var r = t.gameObject.GetComponent<Rigidbody2D>(); if (r != null) return r; } return null; } }
}
public class BoxCollider2D : Collider2D {
	public Vector2 size = new Vector2(1, 1);
	public override Bounds bounds { get { return Physics2D.Box(transform, offset, size); } }
}
public class CircleCollider2D : Collider2D {
	public float radius = 0.5f;
	public override Bounds bounds { get { return Physics2D.Box(transform, offset, Vector3.one * radius * 2); } }
	internal float R { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
}

public enum ForceMode2D { Impulse = 1 }

public class Rigidbody : Component {
	public Vector3 velocity;
	public bool useGravity = true, isKinematic;
	public Rigidbody() { Physics2D.bodies.Add(this); }
	/// <summary>
	/// Moves the transform at once, while Unity moves the body during the next physics update, so
	/// here a read right after the call already sees the new position.
	/// </summary>
	public void MovePosition(Vector3 position) { transform.position = position; }
}
public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float mass = 1;
	public bool isKinematic;
	public Rigidbody2D() { Physics2D.bodies.Add(this); }
	/// <summary>
	/// The mode is ignored: each call changes velocity at once by force / mass, as Unity's Impulse
	/// mode does; with mass 2, a force of (4, 0) adds 2 to velocity.x.
	/// </summary>
	public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force / mass; }
}

public class Collision2D {
	public Collider2D collider { get; internal set; }
}

public struct RaycastHit2D {
	public Collider2D collider { get; set; }
	public Vector2 point { get; set; }

}

public class Physics2D {
	sealed class Item {
		public Component c, body; public bool lead; Bounds? b;
		public Bounds Bounds { get { return b ?? (b = c is Collider k ? k.bounds : ((Collider2D)c).bounds).Value; } }
	}
	internal static readonly List<Component> all = new List<Component>(), bodies = new List<Component>();
	static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

	internal static Bounds Box(Transform t, Vector3 center, Vector3 size) {
		var s = t.lossyScale;
		// The box ignores rotation: the transform moves its centre and scales its size but never
		// turns it, whereas Unity's box colliders turn with their transform, so a rotated box
		// overlaps and is hit here as if unrotated.
		var b = new Bounds(t.TransformPoint(center), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
		return b;
	}
	static bool On(Component c) { return !c.dead && (c is Collider k ? k.enabled : ((Collider2D)c).enabled) && c.gameObject.activeInHierarchy; }
	static bool Trigger(Component c) { return c is Collider k ? k.isTrigger : ((Collider2D)c).isTrigger; }
	static Component Body(Component c) { return c is Collider k ? (Component)k.attachedRigidbody : ((Collider2D)c).attachedRigidbody; }
	static bool Overlap(Component a, Component b, Bounds p, Bounds q) {
		if (a is Collider) return p.Intersects(q);
		var ca = a as CircleCollider2D; var cb = b as CircleCollider2D;
		if (ca != null && cb != null) return ((Vector2)p.center - (Vector2)q.center).magnitude <= ca.R + cb.R;
		if (ca != null || cb != null) {
			var c = ca ?? cb; var box = ca != null ? q : p; Vector2 o = ca != null ? p.center : q.center;
			var n = new Vector2(Mathf.Clamp(o.x, box.min.x, box.max.x), Mathf.Clamp(o.y, box.min.y, box.max.y));
			return (n - o).magnitude <= c.R;
		}
		return p.min.x <= q.max.x && p.max.x >= q.min.x && p.min.y <= q.max.y && p.max.y >= q.min.y;
	}

	/// <summary>One fixed step: bodies move by velocity, then overlapping pairs get their messages.</summary>
	internal static void Step(float dt) {
		all.RemoveAll(c => c.dead); bodies.RemoveAll(c => c.dead);
		foreach (var b in bodies) {
			if (b.dead || !b.gameObject.activeInHierarchy) continue;
			if (b is Rigidbody2D r2 && !r2.isKinematic && r2.velocity != Vector2.zero) r2.transform.position += (Vector3)(r2.velocity * dt);
			if (b is Rigidbody r3 && !r3.isKinematic && r3.velocity != Vector3.zero) r3.transform.position += r3.velocity * dt;
		}
		if (bodies.Count == 0 && touching.Count == 0) return;
		var now = new HashSet<(Component, Component)>();
		foreach (var d2 in new[] { false, true }) {
			var on = all.Where(c => (c is Collider2D) == d2 && On(c)).Select(c => new Item { c = c, body = Body(c), lead = d2 || Trigger(c) }).ToArray();
			var bodied = on.Where(x => x.body != null).ToArray();
			foreach (var x in on) {
				if (!x.lead) continue;
				foreach (var y in x.body != null ? on : bodied) {
					if (x == y || x.body == y.body || !Overlap(x.c, y.c, x.Bounds, y.Bounds)) continue;
					now.Add(x.c.GetInstanceID() < y.c.GetInstanceID() ? (x.c, y.c) : (y.c, x.c));
				}
			}
		}
		foreach (var k in now) Report(k, touching.Contains(k) ? "Stay" : "Enter");
		foreach (var k in touching) if (!now.Contains(k) && On(k.Item1) && On(k.Item2)) Report(k, "Exit");
		touching = now;
	}
	static void Report((Component a, Component b) k, string phase) {
		bool d2 = k.a is Collider2D, trig = Trigger(k.a) || Trigger(k.b);
		if (!trig && (phase == "Stay" || !d2)) return;
		string m = (trig ? "OnTrigger" : "OnCollision") + phase + (d2 ? "2D" : "");
		Send(k.a, m, trig ? k.b : Hit(k.b));
		Send(k.b, m, trig ? k.a : Hit(k.a));
	}
	static object Hit(Component other) { return new Collision2D { collider = (Collider2D)other }; }
	static void Send(Component to, string m, object arg) {
		var targets = new List<GameObject> { to.gameObject };
		var body = Body(to); if (body != null && body.gameObject != to.gameObject) targets.Add(body.gameObject);
		foreach (var g in targets) foreach (var mb in g.comps.OfType<MonoBehaviour>().ToArray()) if (!mb.dead) Msg.Send(mb, m, arg);
	}

	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
		var best = new RaycastHit2D(); float bd = float.MaxValue; var d = direction.normalized;
		foreach (var c in all.OfType<Collider2D>()) {
			if (!On(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
			float t = Cast(c, origin, d);
			if (t >= 0 && t <= distance && t < bd) { bd = t; best = new RaycastHit2D { collider = c, point = origin + d * t }; }
		}
		return best;
	}
	static float Cast(Collider2D c, Vector2 o, Vector2 d) {
		var b = c.bounds;
		if (c is CircleCollider2D cc) {
			Vector2 m = o - (Vector2)b.center; float r = cc.R, bb = Vector2.Dot(m, d), q = Vector2.Dot(m, m) - r * r;
			if (q <= 0) return 0;
			float disc = bb * bb - q; if (bb > 0 || disc < 0) return -1;
			return -bb - (float)Math.Sqrt(disc);
		}
		float tmin = 0, tmax = float.MaxValue;
		for (int i = 0; i < 2; i++) {
			float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = i == 0 ? b.min.x : b.min.y, hi = i == 0 ? b.max.x : b.max.y;
			if (Math.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return -1; continue; }
			float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
			tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
			if (tmin > tmax) return -1;
		}
		return tmin;
	}
	internal static void Reset() { all.Clear(); bodies.Clear(); touching.Clear(); }
}
}
