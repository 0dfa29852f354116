// A stand-in for the Unity engine: the built-in components, holding state only; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {

public class Sprite : Object { }

public class Renderer : Behaviour {
	public int sortingOrder;
}

public class SpriteRenderer : Renderer {
	public Sprite sprite;
	public Color color = Color.white;
}

public class ParticleSystem : Component { }

public class Camera : Behaviour {
	public static Camera main {
		get {
			GameObject[] tagged = GameObject.FindGameObjectsWithTag("MainCamera");
			return tagged.Length == 0 ? null : tagged[0].GetComponent<Camera>();
		}
	}
}

public class Animator : Behaviour {
	internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
	public void SetBool(string name, bool value) { bools[name] = value; }
	public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
}

// Stands in for a sound file: it has a length and no samples.
public class AudioClip : Object {
	public float length;
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	/// <summary>
	/// Pitch is stored but ignored: a clip plays for its full length at any pitch, unlike Unity,
	/// where pitch changes playback speed.
	/// </summary>
	public float pitch = 1f;
	float endTime = -1f;
	public bool isPlaying { get { return Time.realtimeSinceStartup < endTime; } }
	public void Play() { endTime = Time.realtimeSinceStartup + (clip == null ? 0f : clip.length); }
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float drag;
	public float mass = 1f;
	internal Vector2 force, impulse;

	public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }

	public void AddForce(Vector2 f, ForceMode2D mode) {
		if (mode == ForceMode2D.Impulse) { impulse.x += f.x; impulse.y += f.y; }
		else { force.x += f.x; force.y += f.y; }
	}
}

public class Collider2D : Behaviour {
	public bool isTrigger;
}

public class BoxCollider2D : Collider2D {
	public Vector2 size = new Vector2(1, 1);
}

public class Collision2D {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
}
}
