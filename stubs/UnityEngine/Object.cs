// A stand-in for the Unity engine: the scene's objects, components and transforms.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	string ownName;
	internal bool destroyed;

	public virtual string name { get { return ownName; } set { ownName = value; } }

	// As in the engine, a destroyed object compares equal to null.
	public static bool operator ==(Object a, Object b) {
		bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object other) { return ReferenceEquals(this, other); }
	public override int GetHashCode() { return base.GetHashCode(); }
	internal Object Copy() { return (Object)MemberwiseClone(); }

	public static T Instantiate<T>(T original) where T : Object {
		// Only GameObjects can be copied here; passing a component fails the cast, whereas Unity
		// clones the component's whole GameObject and returns the copied component.
		return (T)(Object)Engine.Clone((GameObject)(Object)original);
	}

	// The object goes with its children at the end of the frame.
	public static void Destroy(Object obj) {
		// Only GameObjects can be destroyed here; passing a component fails the cast, whereas
		// Unity removes just that component.
		Engine.destroys.Add((GameObject)obj);
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal bool activeSelf = true;
	internal List<Component> components = new List<Component>();

	public GameObject(string name) {
		this.name = name;
		transform = new Transform { gameObject = this };
		Engine.objects.Add(this);
	}

	internal bool activeInHierarchy {
		get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
	}

	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

	public T AddComponent<T>() where T : Component, new() {
		T component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}

	public void SetActive(bool value) { activeSelf = value; }

	public static GameObject Find(string name) {
		return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public static GameObject[] FindGameObjectsWithTag(string tag) {
		// An unknown tag gives an empty array here, unlike Unity, which throws for a tag that is
		// not defined.
		return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }

	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

	public T GetComponentInParent<T>() where T : Component {
		for (Transform t = transform; t != null; t = t.parent) {
			T found = t.gameObject.GetComponent<T>();
			if (found != null) return found;
		}
		return null;
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;
}

public enum Space { World, Self }

// Positions live in 3D, rotations only about z, as in a 2D scene.
public class Transform : Component {
	internal Transform parentTransform;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);
	internal float localAngle;

	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			position = world;
		}
	}

	public int childCount { get { return children.Count; } }
	public Transform GetChild(int index) { return children[index]; }

	internal float angle { get { return localAngle + (parent == null ? 0 : parent.angle); } }

	internal Vector3 lossyScale {
		get {
			Vector3 s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
			return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
		}
	}

	public Quaternion rotation {
		get { return new Quaternion(angle); }
		set { localAngle = value.z - (parent == null ? 0 : parent.angle); }
	}

	public Vector3 position {
		get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
		set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
	}

	Vector3 TransformPoint(Vector3 v) {
		Vector3 p = localPosition + Quaternion.Turn(localAngle, new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z));
		return parent == null ? p : parent.TransformPoint(p);
	}

	Vector3 InverseTransformPoint(Vector3 v) {
		Vector3 p = Quaternion.Turn(-localAngle, (parent == null ? v : parent.InverseTransformPoint(v)) - localPosition);
		return new Vector3(Unscale(p.x, localScale.x), Unscale(p.y, localScale.y), Unscale(p.z, localScale.z));
	}

	static float Unscale(float value, float scale) { return scale == 0 ? 0 : value / scale; }

	public void Rotate(Vector3 eulers) { localAngle += eulers.z; }

	public void Translate(Vector3 translation) { position = position + Quaternion.Turn(angle, translation); }

	public void Translate(Vector3 translation, Space relativeTo) {
		if (relativeTo == Space.World) position = position + translation; else Translate(translation);
	}
}
}
