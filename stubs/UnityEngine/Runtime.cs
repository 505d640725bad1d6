// Engine stand-in (not Unity): time, input, screen, application, resources and the log. Setters marked
// stand-in-only are the host's side: a real engine fills these from the device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float frame)
		{
			frameCount++;
			realtimeSinceStartup += frame;
			deltaTime = frame * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1;
			time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0;
			frameCount = 0;
		}
	}

	public enum KeyCode
	{
		Escape,
		Alpha1,
		Alpha2,
		Alpha3,
		Alpha7,
		Alpha9
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
	}

	/// <summary>
	/// What the host sets holds from the next frame on; a key or mouse button is down on the first frame
	/// it is held and up on the first frame after it is let go.
	/// </summary>
	public static class Input
	{
		private static HashSet<object> held = new HashSet<object>();
		private static HashSet<object> heldBefore = new HashSet<object>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>Stand-in-only: the pointer, the touches and the connected pads' names.</summary>
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static string[] joystickNames = new string[0];

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && heldBefore.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return held.Contains(button) && !heldBefore.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return !held.Contains(button) && heldBefore.Contains(button); }
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static string[] GetJoystickNames()
		{
			return (string[])joystickNames.Clone();
		}

		/// <summary>Stand-in-only: hold or let go a key.</summary>
		public static void SetKey(KeyCode key, bool down) { Hold(key, down); }

		/// <summary>Stand-in-only: hold or let go a mouse button.</summary>
		public static void SetMouseButton(int button, bool down) { Hold(button, down); }

		/// <summary>Stand-in-only: hold or let go a named button, such as "joystick 1 button 0".</summary>
		public static void SetButton(string buttonName, bool down) { Hold(buttonName, down); }

		/// <summary>Stand-in-only: the value of a named axis, such as "1_X axis" or "Mouse X".</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		private static void Hold(object input, bool down)
		{
			if (down)
			{
				held.Add(input);
			}
			else
			{
				held.Remove(input);
			}
		}

		internal static void EndFrame()
		{
			heldBefore = new HashSet<object>(held);
		}

		internal static void Reset()
		{
			held.Clear();
			heldBefore.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
			touches = new Touch[0];
			joystickNames = new string[0];
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		/// <summary>Stand-in-only settable.</summary>
		public static int width = 1280;
		public static int height = 800;

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height }; }
		}
	}

	public enum RuntimePlatform
	{
		WindowsPlayer,
		WindowsWebPlayer,
		WindowsEditor,
		OSXEditor,
		OSXPlayer,
		OSXWebPlayer,
		IPhonePlayer,
		Android,
		LinuxPlayer
	}

	/// <summary>The languages the project names; Italian is stand-in-only, a language it does not name.</summary>
	public enum SystemLanguage
	{
		Chinese,
		English,
		French,
		German,
		Italian,
		Japanese,
		Portuguese,
		Slovak,
		Spanish
	}

	public static class SystemInfo
	{
		/// <summary>Stand-in-only settable: this device's id.</summary>
		public static string deviceUniqueIdentifier = "stand-in-device";
	}

	public static class Application
	{
		/// <summary>Stand-in-only settable: the platform, the device language and the data folder.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		/// <summary>No scene content is built: the name is recorded, and at the end of the frame every
		/// root object not kept with DontDestroyOnLoad is destroyed.</summary>
		public static void LoadLevel(string name)
		{
			Host.scenes.Add(name);
			Host.levelLoading = true;
		}

		public static void LoadLevelAdditive(string name)
		{
			Host.scenes.Add(name);
		}

		public static void Quit()
		{
			Host.quit = true;
		}

		/// <summary>Each reset gets a new temporary data folder; the one the last reset made is removed.</summary>
		internal static void Reset()
		{
			platform = RuntimePlatform.LinuxPlayer;
			systemLanguage = SystemLanguage.English;
			if (temporaryDataPath != null)
			{
				Directory.Delete(temporaryDataPath, true);
			}
			persistentDataPath = temporaryDataPath = Directory.CreateTempSubdirectory("persistent").FullName;
		}

		private static string temporaryDataPath;
	}

	public static class Debug
	{
		public static void LogWarning(object message) { Host.log.Add("Warning: " + message); }
		public static void LogException(Exception exception) { Host.log.Add("Exception: " + exception); }
	}

	/// <summary>
	/// Loads from the Resources folder beside the program: path.txt as a TextAsset, path.png as a blank
	/// Texture2D, path.prefab as a placeholder prefab. A prefab file has a line an object,
	/// "childPath: Type, Type", the empty path being the root; "Type(field=childPath)" sets the field to
	/// the component of the field's type on that object of the prefab. The same object comes back each
	/// time.
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset))
			{
				return asset;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt"))
			{
				asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
			}
			else if (File.Exists(file + ".png"))
			{
				asset = new Texture2D(1, 1);
			}
			else if (File.Exists(file + ".prefab"))
			{
				asset = Prefab(Path.GetFileName(path), File.ReadAllLines(file + ".prefab"));
			}
			if ((object)asset != null)
			{
				asset.name = Path.GetFileName(path);
				loaded[path] = asset;
			}
			return asset;
		}

		public static void UnloadUnusedAssets()
		{
		}

		internal static void Reset()
		{
			loaded.Clear();
		}

		/// <summary>The links are set once every line has made its objects and components.</summary>
		private static GameObject Prefab(string name, string[] lines)
		{
			GameObject root = new GameObject(name, true);
			List<Action> links = new List<Action>();
			foreach (string line in lines.Where(l => l.Contains(":")))
			{
				string[] parts = line.Split(':');
				GameObject target = Child(root, parts[0]);
				foreach (string type in parts[1].Split(',').Select(t => t.Trim()).Where(t => t.Length > 0))
				{
					string[] link = type.Split('(', '=', ')');
					Component component = target.AddComponent(ComponentType(link[0]));
					if (link.Length > 1)
					{
						System.Reflection.FieldInfo field = component.GetType().GetField(link[1]);
						links.Add(() => field.SetValue(component, Child(root, link[2]).GetComponent(field.FieldType.Name)));
					}
				}
			}
			foreach (Action link in links)
			{
				link();
			}
			return root;
		}

		/// <summary>The object at the path of child names below the root, made where missing.</summary>
		private static GameObject Child(GameObject root, string path)
		{
			GameObject target = root;
			foreach (string childName in path.Split('/').Where(p => p.Trim().Length > 0))
			{
				Transform child = target.transform.Find(childName.Trim());
				if ((object)child == null)
				{
					child = new GameObject(childName.Trim(), true).transform;
					child.parent = target.transform;
				}
				target = child.gameObject;
			}
			return target;
		}

		private static Type ComponentType(string name)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (System.Reflection.ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				Type type = types.FirstOrDefault(t => t != null && t.Name == name && typeof(Component).IsAssignableFrom(t));
				if (type != null)
				{
					return type;
				}
			}
			throw new ArgumentException("No component type named " + name);
		}
	}
}
