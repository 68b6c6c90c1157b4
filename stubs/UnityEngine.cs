// Plain stand-in for the Unity engine: only what the game's scripts call, enough for a host to run them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}
	public struct Quaternion { }
	public struct Rect { public float x, y, width, height; }

	public class Object {
		public string name;
		/// <summary>
		/// Makes an empty object at the position and ignores the original and the rotation, unlike
		/// Unity, which clones the original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var clone = new GameObject();
			clone.transform.position = position;
			return clone.transform;
		}
		/// <summary>
		/// Only sends OnDestroy, so the object stays and keeps taking messages, unlike Unity, which
		/// removes it.
		/// </summary>
		public static void Destroy(GameObject obj) => obj.SendMessage("OnDestroy");
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		List<Component> components = new();
		public GameObject(string name = "New Game Object") { this.name = name; transform = AddComponent<Transform>(); }
		/// <summary>
		/// Calls no Awake or Start, unlike Unity, so the host sends Start itself.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
		public void SendMessage(string methodName, object value = null) {
			foreach (var component in components.ToArray()) {
				var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}
	public class MonoBehaviour : Component {
		public static void print(object message) => Debug.Log(message);
	}
	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
	}
	// Mass 1, no gravity, no collisions; its position is the object's.
	public class Rigidbody2D : Component {
		public Vector3 velocity;
		public Vector3 position => transform.position;
		public void AddForce(Vector3 force) => velocity = velocity + new Vector3(force.x * Time.deltaTime, force.y * Time.deltaTime, 0);
	}
	public class Animator : Component {
		public float speed = 1;
		public Dictionary<string, float> floats = new();
		public void SetFloat(string name, float value) => floats[name] = value;
	}
	public class AudioSource : Component {
		public int plays;
		public void Play() => plays++;
	}
	public class Collision2D { public GameObject gameObject; }
	public class GUIText : Component { public string text; }
	public class GUITexture : Component {
		public Rect pixelInset;
		public bool HitTest(Vector3 point, Camera camera) => point.x >= pixelInset.x && point.x < pixelInset.x + pixelInset.width
			&& point.y >= pixelInset.y && point.y < pixelInset.y + pixelInset.height;
	}
	public class Camera : Component { public static Camera main; }

	public static class LayerMask {
		static string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "player", "tiles" };
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
	}
	public static class Time { public static float deltaTime = 0.02f; }

	public enum KeyCode { None, Space }
	public enum TouchPhase { Began, Ended }
	public struct Touch { public TouchPhase phase; public int tapCount; }
	// The host sets this state for one frame.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static bool leftButtonDown;
		public static KeyCode keyDown;
		public static Vector3 mousePosition;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonDown(int button) => button == 0 && leftButtonDown;
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
	}

	public static class Random {
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}
	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}
	public static class Application {
		public static int loadedLevel;
		public static void LoadLevel(int index) { loadedLevel = index; Debug.Log("Loaded level " + index); }
	}
}
