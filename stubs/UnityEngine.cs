// Stand-in for the Unity engine: only the members that the game's scripts call, and PlayerLoop,
// which plays Unity's part by sending the scripts' messages frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		internal static readonly List<GameObject> all = new List<GameObject>();

		private readonly List<Component> components = new List<Component>();

		public string name;

		public Transform transform;

		public bool activeSelf { get; private set; } = true;

		public bool active => activeSelf;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public static GameObject Find(string name) => all.Find(o => o.name == name && o.activeSelf);

		/// <summary>
		/// This only sets the flag, and no OnEnable or OnDisable is sent, which Unity does send.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			if (component is Transform replacement)
			{
				components.Remove(transform);
				transform = replacement;
			}
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				PlayerLoop.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion localRotation;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Coroutines here belong to no object and keep running after it is switched off, whereas
		/// Unity stops them with it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(routine);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class PlayerLoop
	{
		private class Coroutine
		{
			public IEnumerator routine;

			public float wait;
		}

		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		private static readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal static void Add(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
			Send(behaviour, "Awake");
		}

		// Tweens first, then Start and Update of active objects, then the coroutines that were
		// waiting before this frame's Updates.
		public static void Step(float seconds)
		{
			Input.NextFrame();
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			LeanTween.Update();
			Coroutine[] waiting = coroutines.ToArray();
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.gameObject.activeSelf)
				{
					if (!behaviour.started)
					{
						behaviour.started = true;
						Send(behaviour, "Start");
					}
					Send(behaviour, "Update");
				}
			}
			foreach (Coroutine coroutine in waiting)
			{
				coroutine.wait -= Time.deltaTime;
				if (coroutine.wait <= 0f && !Resume(coroutine))
				{
					coroutines.Remove(coroutine);
				}
			}
		}

		public static void Clear()
		{
			GameObject.all.Clear();
			behaviours.Clear();
			coroutines.Clear();
			LeanTween.tweens.Clear();
			SceneManagement.SceneManager.loadedScenes.Clear();
			Input.Clear();
			Time.timeScale = 1f;
		}

		internal static void StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { routine = routine };
			if (Resume(coroutine))
			{
				coroutines.Add(coroutine);
			}
		}

		private static bool Resume(Coroutine coroutine)
		{
			if (!coroutine.routine.MoveNext())
			{
				return false;
			}
			// Time past the last wait counts towards the next, so a chain of waits keeps its sum.
			coroutine.wait += (coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0f;
			return true;
		}

		private static void Send(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class Input
	{
		private static HashSet<string> buttonsDown = new HashSet<string>();

		private static HashSet<string> pressed = new HashSet<string>();

		private static Dictionary<string, float> axes = new Dictionary<string, float>();

		private static Dictionary<string, float> moved = new Dictionary<string, float>();

		public static void PressButton(string buttonName) => pressed.Add(buttonName);

		public static void MoveAxis(string axisName, float value) => moved[axisName] = value;

		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

		internal static void NextFrame()
		{
			(buttonsDown, pressed) = (pressed, new HashSet<string>());
			(axes, moved) = (moved, new Dictionary<string, float>());
		}

		internal static void Clear()
		{
			pressed.Clear();
			moved.Clear();
			NextFrame();
		}
	}

	public enum CursorLockMode
	{
		None,
		Locked
	}

	public static class Cursor
	{
		public static CursorLockMode lockState;

		public static bool visible = true;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Application
	{
		// There is no browser here: the address is printed instead.
		public static void OpenURL(string url) => Console.WriteLine(url);
	}

	public class Animator : Component
	{
		public string stateName;

		public void Play(string stateName) => this.stateName = stateName;
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Once played it stays playing, with or without a clip, unlike Unity, where it stops when
		/// the clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public record struct Vector2(float x, float y);

	/// <summary>
	/// Equality here is exact, field by field, whereas Unity's == on vectors allows a tiny
	/// difference.
	/// </summary>
	public record struct Vector3(float x, float y, float z);

	/// <summary>
	/// Holds the Euler angles as given, so -10 stays -10. Unity stores a rotation and reads its
	/// angles back in the range 0 to 360.
	/// </summary>
	public record struct Quaternion(Vector3 eulerAngles)
	{
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(x, y, z));
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static void InitState(int seed) => random = new System.Random(seed);

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, and also kept across PlayerLoop.Clear, whereas Unity saves them to
		/// disk.
		/// </summary>
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) => ints[key] = value;

		public static int GetInt(string key) => ints.GetValueOrDefault(key);
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Additive
	}

	public static class SceneManager
	{
		public static readonly List<string> loadedScenes = new List<string>();

		/// <summary>
		/// Loading and unloading take effect at once and return nothing, whereas Unity returns an
		/// AsyncOperation and finishes over later frames.
		/// </summary>
		public static void LoadSceneAsync(string sceneName, LoadSceneMode mode) => loadedScenes.Add(sceneName);

		public static void UnloadSceneAsync(string sceneName) => loadedScenes.Remove(sceneName);
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private event Action calls;

		public void AddListener(Action call) => calls += call;

		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		private float fill = 1f;

		public float fillAmount
		{
			get => fill;
			set => fill = Mathf.Clamp(value, 0f, 1f);
		}
	}
}

// Only so that the scripts' using lines resolve.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Component
	{
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer
	{
	}
}
