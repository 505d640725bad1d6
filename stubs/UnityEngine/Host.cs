// Engine stand-in (not Unity): the scene and its frame loop. Everything public here is stand-in-only,
// the host's side that the engine plays in a real game: advance frames, draw gizmos, click an object,
// see the scenes asked for and the log, and start afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> routines = new List<Coroutine>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static readonly List<Action> nextFrame = new List<Action>();
		private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static bool levelLoading;

		/// <summary>The unscaled length of a frame, in seconds.</summary>
		public static float frameTime = 0.02f;

		/// <summary>Every scene asked for with Application.LoadLevel or LoadLevelAdditive, in order.</summary>
		public static readonly List<string> scenes = new List<string>();

		/// <summary>What Debug was given, and every exception a message threw.</summary>
		public static readonly List<string> log = new List<string>();

		/// <summary>True once Application.Quit was called.</summary>
		public static bool quit;

		/// <summary>
		/// One frame: Start for new scripts, Update, coroutines, OnGUI, end-of-frame coroutines, then
		/// the objects destroyed during the frame and, after Application.LoadLevel, every root object
		/// not kept with DontDestroyOnLoad.
		/// </summary>
		public static void Frame()
		{
			Time.Advance(frameTime);
			foreach (Action action in Take(nextFrame))
			{
				action();
			}
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (Runs(behaviour) && !behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (Runs(behaviour) && behaviour.started)
				{
					Call(behaviour, "Update");
				}
			}
			StepRoutines(false);
			GUI.BeginFrame();
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (Runs(behaviour))
				{
					Call(behaviour, "OnGUI");
				}
			}
			GUI.EndFrame();
			StepRoutines(true);
			foreach (Object obj in Take(destroyQueue))
			{
				DestroyNow(obj);
			}
			if (levelLoading)
			{
				levelLoading = false;
				Time.timeSinceLevelLoad = 0;
				foreach (GameObject root in objects.Where(g => (object)g.transform.parent == null && !g.kept).ToArray())
				{
					DestroyNow(root);
				}
			}
			Input.EndFrame();
		}

		/// <summary>Frames until this many seconds of unscaled time have passed.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / frameTime - 0.001);
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		/// <summary>OnDrawGizmos on every running script, after clearing what Gizmos recorded.</summary>
		public static void DrawGizmos()
		{
			Gizmos.spheres.Clear();
			foreach (MonoBehaviour behaviour in Behaviours().Where(Runs))
			{
				Call(behaviour, "OnDrawGizmos");
			}
		}

		/// <summary>A mouse click or tap on the object: OnMouseDown, when it has an enabled collider.</summary>
		public static void MouseDown(GameObject target)
		{
			Mouse(target, "OnMouseDown");
		}

		/// <summary>The click or tap let go over the object: OnMouseUp, when it has an enabled collider.</summary>
		public static void MouseUp(GameObject target)
		{
			Mouse(target, "OnMouseUp");
		}

		private static void Mouse(GameObject target, string message)
		{
			Collider collider = target.collider;
			if (collider != null && collider.enabled)
			{
				target.SendMessage(message);
			}
		}

		/// <summary>
		/// Destroys every object and puts the engine back as it starts: time, input, screen, platform,
		/// language, a new empty persistent data folder, loaded resources, GUI and the social platform.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject root in objects.Where(g => (object)g.transform.parent == null).ToArray())
			{
				DestroyNow(root);
			}
			objects.Clear();
			routines.Clear();
			destroyQueue.Clear();
			nextFrame.Clear();
			scenes.Clear();
			log.Clear();
			quit = false;
			levelLoading = false;
			Time.Reset();
			Input.Reset();
			Screen.width = 1280;
			Screen.height = 800;
			Application.Reset();
			Resources.Reset();
			GUI.Reset();
			Social.Reset();
			UnityEngine.Advertisements.Advertisement.Reset();
			UnityEngine.Cloud.Analytics.UnityAnalytics.events.Clear();
			UnityEngine.EventSystems.EventSystem.current = null;
		}

		internal static void Later(Action action)
		{
			nextFrame.Add(action);
		}

		private static List<T> Take<T>(List<T> list)
		{
			List<T> taken = list.ToList();
			list.Clear();
			return taken;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		private static bool Runs(MonoBehaviour behaviour)
		{
			return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls a message by name on the most derived type that declares it, of any visibility. An
		/// exception is logged and the caller goes on.
		/// </summary>
		internal static void Call(MonoBehaviour behaviour, string name, object argument = null)
		{
			MethodInfo method = Method(behaviour.GetType(), name);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		private static MethodInfo Method(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
				{
					method = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
				methods[key] = method;
			}
			return method;
		}

		internal static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			if (Runs(behaviour))
			{
				Call(behaviour, "OnEnable");
			}
		}

		internal static void Activate(GameObject gameObject, bool active)
		{
			foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (behaviour.gameObject.activeInHierarchy != active)
				{
					continue;
				}
				if (active)
				{
					Wake(behaviour);
				}
				else if (behaviour.awoken && behaviour.enabled)
				{
					Call(behaviour, "OnDisable");
				}
			}
		}

		/// <summary>
		/// Runs the routine to its first yield at once, as the engine does.
		/// </summary>
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner };
			coroutine.stack.Push(routine);
			routines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		/// <summary>
		/// A routine stops with its script's object; it goes on from a yield when what it waits for has
		/// come: the next frame, the seconds of scaled time, the end of the frame, another coroutine.
		/// </summary>
		private static void StepRoutines(bool endOfFrame)
		{
			foreach (Coroutine coroutine in routines.ToArray())
			{
				if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
				{
					coroutine.done = true;
					routines.Remove(coroutine);
				}
				else if (Ready(coroutine, endOfFrame))
				{
					Step(coroutine);
				}
			}
		}

		private static bool Ready(Coroutine coroutine, bool endOfFrame)
		{
			if (coroutine.waitingFor is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame || coroutine.frame == Time.frameCount)
			{
				return false;
			}
			if (coroutine.waitingFor is WaitForSeconds)
			{
				return Time.time >= coroutine.until;
			}
			Coroutine other = coroutine.waitingFor as Coroutine;
			return other == null || other.done;
		}

		/// <summary>
		/// A yielded IEnumerator runs nested, in place.
		/// </summary>
		private static void Step(Coroutine coroutine)
		{
			while (coroutine.stack.Count > 0)
			{
				IEnumerator top = coroutine.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					break;
				}
				if (!more)
				{
					coroutine.stack.Pop();
					continue;
				}
				IEnumerator nested = top.Current as IEnumerator;
				if (nested != null)
				{
					coroutine.stack.Push(nested);
					continue;
				}
				coroutine.waitingFor = top.Current;
				coroutine.frame = Time.frameCount;
				WaitForSeconds wait = top.Current as WaitForSeconds;
				if (wait != null)
				{
					coroutine.until = Time.time + wait.seconds;
				}
				return;
			}
			coroutine.done = true;
			routines.Remove(coroutine);
		}

		internal static void Destroy(Object obj, bool now)
		{
			if (!obj)
			{
				return;
			}
			if (now)
			{
				DestroyNow(obj);
			}
			else if (!destroyQueue.Contains(obj))
			{
				destroyQueue.Add(obj);
			}
		}

		/// <summary>
		/// OnDisable and OnDestroy on every awake script, children first; a destroyed object leaves its
		/// parent and the scene.
		/// </summary>
		private static void DestroyNow(Object obj)
		{
			if (!obj)
			{
				return;
			}
			GameObject gameObject = obj as GameObject;
			if ((object)gameObject == null)
			{
				RemoveComponent((Component)obj);
				return;
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			foreach (Component component in gameObject.components.ToArray())
			{
				RemoveComponent(component);
			}
			gameObject.destroyed = true;
			gameObject.transform.destroyed = true;
			gameObject.transform.parent = null;
			objects.Remove(gameObject);
		}

		private static void RemoveComponent(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && behaviour.awoken)
			{
				if (Runs(behaviour))
				{
					Call(behaviour, "OnDisable");
				}
				Call(behaviour, "OnDestroy");
			}
			if (!(component is Transform))
			{
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
		}

		/// <summary>
		/// A copy of the object and all below it in the scene: every field of a component is copied,
		/// references into the copied hierarchy pointing at their copies. Other reference fields keep
		/// what the new component's constructor gave them. Awake and OnEnable follow.
		/// </summary>
		internal static GameObject Clone(GameObject original, string name)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject clone = CloneHierarchy(original, name, copies);
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, copies);
				}
			}
			if (clone.activeInHierarchy)
			{
				Activate(clone, true);
			}
			return clone;
		}

		private static GameObject CloneHierarchy(GameObject original, string name, Dictionary<Object, Object> copies)
		{
			GameObject clone = new GameObject(name);
			clone.tag = original.tag;
			clone.layer = original.layer;
			clone.SetActive(original.activeSelf);
			clone.transform.position = original.transform.position;
			clone.transform.rotation = original.transform.rotation;
			clone.transform.localScale = original.transform.localScale;
			copies[original] = clone;
			copies[original.transform] = clone.transform;
			foreach (Transform child in original.transform.children)
			{
				CloneHierarchy(child.gameObject, child.gameObject.name, copies).transform.parent = clone.transform;
			}
			foreach (Component component in original.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.gameObject = clone;
				clone.components.Add(copy);
				copies[component] = copy;
			}
			return clone;
		}

		private static void CopyFields(Component original, Component copy, Dictionary<Object, Object> copies)
		{
			Behaviour behaviour = original as Behaviour;
			if (behaviour != null)
			{
				((Behaviour)copy).enabled = behaviour.enabled;
			}
			for (Type type = original.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object value = field.GetValue(original);
					Object reference = value as Object;
					Object mapped;
					if ((object)reference != null)
					{
						field.SetValue(copy, copies.TryGetValue(reference, out mapped) ? mapped : reference);
					}
					else if (value == null || value is string || field.FieldType.IsValueType)
					{
						field.SetValue(copy, value);
					}
				}
			}
		}
	}
}
