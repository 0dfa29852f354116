// A stand-in for the Unity engine: value types and the static helpers the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
}

// Only a turn about z, in degrees, held in z.
public struct Quaternion {
	public float z;
	public Quaternion(float zDegrees) { z = zDegrees; }
	public static Quaternion identity { get { return new Quaternion(0); } }

	internal static Vector3 Turn(float degrees, Vector3 v) {
		double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
		return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1f) { }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color black { get { return new Color(0, 0, 0); } }
	public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
	public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
	public static bool operator !=(Color x, Color y) { return !(x == y); }
	public override bool Equals(object other) { return other is Color c && this == c; }
	public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
}

public enum ForceMode2D { Force, Impulse }

public static class Mathf {
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
}

public static class Random {
	internal static System.Random source = new System.Random(0);
	public static void InitState(int seed) { source = new System.Random(seed); }
	// The maximum is included for floats and left out for ints, as in the engine.
	public static float Range(float min, float max) { return min + (float)(source.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	public static int Range(int min, int max) { return source.Next(min, max); }
}

// The clock moves on a fixed 0.02 s a frame, so that a run repeats exactly.
public static class Time {
	public static float realtimeSinceStartup { get { return Engine.frame * Engine.dt; } }
}

// Fed by the host: axes held at a value, buttons held down.
public static class Input {
	internal static Dictionary<string, float> axes = new Dictionary<string, float>();
	internal static Dictionary<string, int> pressedFrame = new Dictionary<string, int>();

	public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

	public static void SetButton(string buttonName, bool held) {
		if (!held) pressedFrame.Remove(buttonName);
		else if (!pressedFrame.ContainsKey(buttonName)) pressedFrame[buttonName] = Engine.frame;
	}

	/// <summary>
	/// An axis or button that was never set reads as 0 or false here, and an axis jumps straight to
	/// its held value; Unity throws for names not set up in its input manager and smooths keyboard
	/// axes.
	/// </summary>
	public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
	public static bool GetButton(string buttonName) { return pressedFrame.ContainsKey(buttonName); }
	public static bool GetButtonDown(string buttonName) { return pressedFrame.TryGetValue(buttonName, out int f) && f == Engine.frame; }
}

public static class Debug {
	public static void Log(object message) { Console.Error.WriteLine(message); }
}

public static class Application {
	/// <summary>
	/// This gives the program's base directory, not a project's Assets folder as in Unity.
	/// </summary>
	public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
}
}
