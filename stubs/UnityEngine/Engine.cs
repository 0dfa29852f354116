// A stand-in for the Unity engine: the scene, the frame loop, simple physics and contacts, run by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	internal const float dt = 0.02f;
	internal static int frame;
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<GameObject> destroys = new List<GameObject>();
	static Dictionary<(BoxCollider2D, BoxCollider2D), bool> touching = new Dictionary<(BoxCollider2D, BoxCollider2D), bool>();

	// Empties the scene, sets the clock to zero and releases all input.
	public static void Reset() {
		objects.Clear();
		destroys.Clear();
		touching.Clear();
		frame = 0;
		Input.axes.Clear();
		Input.pressedFrame.Clear();
		Random.InitState(0);
	}

	// One frame: Start, FixedUpdate, physics, contacts, Update, then the destroys.
	public static void Step() {
		// Unlike Unity, this loop never calls Awake, OnEnable or LateUpdate; a script's first call
		// is Start, at the beginning of its first Step, and each Update is preceded by exactly one
		// FixedUpdate.
		foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
			b.started = true;
			Call(b, "Start", null);
		}
		foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "FixedUpdate", null);
		Move();
		Contacts();
		foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "Update", null);
		foreach (GameObject go in destroys.ToList()) Remove(go);
		destroys.Clear();
		frame++;
	}

	static List<MonoBehaviour> Behaviours() {
		return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
	}

	static void Call(MonoBehaviour b, string message, object arg) {
		MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// An exception thrown by a script escapes Step here, whereas Unity logs it and carries on
		// with the frame.
		if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
	}

	static void Send(GameObject go, string message, object arg) {
		foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) if (b.enabled) Call(b, message, arg);
	}

	static void Move() {
		foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList()) {
			Rigidbody2D rb = o.GetComponent<Rigidbody2D>();
			if (rb == null) continue;
			// Unlike Unity's Rigidbody2D, there is no gravity or rotation, and solid colliders do
			// not stop bodies: they pass through each other and only receive OnCollisionEnter2D.
			rb.velocity.x = (rb.velocity.x + rb.force.x / rb.mass * dt + rb.impulse.x / rb.mass) / (1 + rb.drag * dt);
			rb.velocity.y = (rb.velocity.y + rb.force.y / rb.mass * dt + rb.impulse.y / rb.mass) / (1 + rb.drag * dt);
			rb.force = rb.impulse = new Vector2(0, 0);
			o.transform.position = o.transform.position + new Vector3(rb.velocity.x * dt, rb.velocity.y * dt, 0);
		}
	}

	// Boxes are axis-aligned: position plus or minus size x |scale| / 2; one with no area touches nothing.
	static void Contacts() {
		var boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled)
			.Select(c => (box: c, body: c.GetComponentInParent<Rigidbody2D>(), at: c.transform.position, half: Half(c))).Where(c => c.half.x > 0 && c.half.y > 0).ToList();
		var now = new Dictionary<(BoxCollider2D, BoxCollider2D), bool>();
		for (int i = 0; i < boxes.Count; i++) {
			for (int j = i + 1; j < boxes.Count; j++) {
				var a = boxes[i];
				var b = boxes[j];
				if (a.body == b.body || Math.Abs(a.at.x - b.at.x) >= a.half.x + b.half.x || Math.Abs(a.at.y - b.at.y) >= a.half.y + b.half.y) continue;
				var key = (a.box, b.box);
				bool began = !touching.TryGetValue(key, out bool trigger);
				if (began) trigger = a.box.isTrigger || b.box.isTrigger;
				now[key] = trigger;
				if (trigger) {
					Send(a.box.gameObject, began ? "OnTriggerEnter2D" : "OnTriggerStay2D", b.box);
					Send(b.box.gameObject, began ? "OnTriggerEnter2D" : "OnTriggerStay2D", a.box);
				} else if (began) {
					Send(a.box.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.box.gameObject });
					Send(b.box.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.box.gameObject });
				}
			}
		}
		foreach (var ended in touching.Where(t => t.Value && !now.ContainsKey(t.Key)).ToList()) {
			(BoxCollider2D a, BoxCollider2D b) = ended.Key;
			if (a.destroyed || b.destroyed) continue;
			Send(a.gameObject, "OnTriggerExit2D", b);
			Send(b.gameObject, "OnTriggerExit2D", a);
		}
		touching = now;
	}

	static Vector2 Half(BoxCollider2D c) {
		Vector3 s = c.transform.lossyScale;
		return new Vector2(Math.Abs(c.size.x * s.x) / 2, Math.Abs(c.size.y * s.y) / 2);
	}

	static void Remove(GameObject go) {
		foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
		go.transform.parentTransform?.children.Remove(go.transform);
		go.destroyed = true;
		foreach (Component c in go.components) c.destroyed = true;
		objects.Remove(go);
	}

	// Copies a GameObject with its children and components; fields that pointed into the original point into the copy.
	internal static GameObject Clone(GameObject original) {
		var parts = new Dictionary<Object, Object>();
		GameObject copy = Copy(original, null, parts);
		copy.name = original.name + "(Clone)";
		copy.activeSelf = true;
		foreach (Object part in parts.Values.Where(p => p is Component && !(p is Transform))) {
			for (Type t = part.GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.GetValue(part) is Object value && parts.TryGetValue(value, out Object mapped)) f.SetValue(part, mapped);
				}
			}
		}
		return copy;
	}

	static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> parts) {
		var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
		copy.transform.parent = parent;
		copy.transform.localPosition = original.transform.localPosition;
		copy.transform.localScale = original.transform.localScale;
		copy.transform.localAngle = original.transform.localAngle;
		parts[original] = copy;
		parts[original.transform] = copy.transform;
		foreach (Component c in original.components) {
			Component part = (Component)c.Copy();
			part.gameObject = copy;
			if (part is MonoBehaviour b) b.started = false;
			if (part is Animator anim) anim.bools = new Dictionary<string, bool>(anim.bools);
			copy.components.Add(part);
			parts[c] = part;
		}
		foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, parts);
		return copy;
	}
}
}
