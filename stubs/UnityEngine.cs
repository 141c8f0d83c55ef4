// A plain stand-in for the Unity engine, not the engine: only what the game's scripts call, and the engine's
// own part in running them. Engine.Frame steps one frame: it calls Start on new components and resumes
// coroutines whose WaitForSeconds has run out. PlayerPrefs keeps its keys in PlayerPrefs.json beside the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour {
		public GameObject gameObject;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.Resume(new Engine.Coroutine { owner = this, routine = routine });
		}

		/// <summary>
		/// Removes the object from the scene list at once, unlike Unity, which destroys it only
		/// after the current Update loop.
		/// </summary>
		public static void Destroy(GameObject obj) {
			Engine.objects.Remove(obj);
		}
	}

	public class GameObject {
		public string name;
		internal List<MonoBehaviour> components = new List<MonoBehaviour>();

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(obj => obj.name == name);
		}
	}

	public static class Engine {
		internal class Coroutine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeAt;
		}

		public static float time;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Only Start, once per component, and due coroutines run here; unlike Unity, no Awake,
		/// Update or other message is ever called.
		/// </summary>
		public static void Frame(float deltaTime) {
			time += deltaTime;
			foreach (GameObject obj in objects.ToArray()) {
				foreach (MonoBehaviour component in obj.components.ToArray()) {
					if (!component.started) {
						component.started = true;
						MethodInfo start = component.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						start?.Invoke(component, null);
					}
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (time >= coroutine.resumeAt) {
					coroutines.Remove(coroutine);
					Resume(coroutine);
				}
			}
		}

		internal static void Resume(Coroutine coroutine) {
			if (!objects.Contains(coroutine.owner.gameObject) || !coroutine.routine.MoveNext()) {
				return;
			}
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.resumeAt = time + (wait != null ? wait.seconds : 0);
			coroutines.Add(coroutine);
		}
	}

	public static class PlayerPrefs {
		static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

		static Dictionary<string, string> Load() {
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		public static string GetString(string key, string defaultValue) {
			string value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			Dictionary<string, string> keys = Load();
			keys[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(keys));
		}

		public static void DeleteKey(string key) {
			Dictionary<string, string> keys = Load();
			keys.Remove(key);
			File.WriteAllText(path, JsonSerializer.Serialize(keys));
		}
	}
}
