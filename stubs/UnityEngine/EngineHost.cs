// Stand-in for the Unity engine (UnityEngine): the host-facing side. The example host and the tests
// register and load scenes, build prefabs, set each frame's input and run frames through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<string> sSceneOrder = new List<string>();
		internal static bool sBuildingPrefab;
		internal static int sHoldAwake;
		internal static string sActiveScene = string.Empty;
		internal static RuntimePlatform sPlatform = RuntimePlatform.LinuxPlayer;
		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static readonly List<Object> sDestroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
		static readonly HashSet<Assembly> sInitialized = new HashSet<Assembly>();
		internal static readonly List<Action> sNextFrame = new List<Action>();
		static bool sInFrame;
		static string sPendingScene;

		/// <summary>Every line the game logged, in order; each is also written to the console.</summary>
		public static readonly List<string> Log = new List<string>();

		public static bool WriteToConsole = true;

		/// <summary>What OnGUI drew in the last frame.</summary>
		public static IReadOnlyList<GuiItem> Drawn { get { return GUI.sDrawn; } }

		/// <summary>The game objects in the scene, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return sObjects.Where(o => o.pLive).ToList(); } }

		public static float DeltaTime { get { return Time.deltaTime; } set { Time.deltaTime = value; } }

		/// <summary>The platform the game runs on; the Linux player unless a test runs as another.</summary>
		public static RuntimePlatform Platform { get { return sPlatform; } set { sPlatform = value; } }

		public static void Seed(int inSeed) { Random.sRandom = new System.Random(inSeed); }

		public static void RegisterScene(string inName, Action inBuild)
		{
			if (!sScenes.ContainsKey(inName)) sSceneOrder.Add(inName);
			sScenes[inName] = inBuild;
		}

		/// <summary>Destroys all but the objects kept with DontDestroyOnLoad, then builds the scene.</summary>
		public static void LoadScene(string inName)
		{
			ProcessDestroys();
			foreach (GameObject o in sObjects.ToList())
			{
				if (o.transform.root.gameObject.mKeep) continue;
				if (o.pLive && o.transform.parent == null) DestroyNow(o);
				sObjects.Remove(o);
			}
			RunInitializers();
			UnityEngine.SceneManagement.SceneManager.ChangeActiveScene(inName);
			sHoldAwake++;
			sScenes[inName]();
			sHoldAwake--;
			foreach (GameObject o in sObjects.ToList()) if (o.transform.parent == null) AwakeAll(o);
		}

		/// <summary>Runs each [RuntimeInitializeOnLoadMethod] once, in the assemblies built on this engine.</summary>
		static void RunInitializers()
		{
			Queue<Assembly> pending = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			while (pending.Count > 0)
			{
				Assembly assembly = pending.Dequeue();
				if (!assembly.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine") || !sInitialized.Add(assembly)) continue;
				foreach (AssemblyName reference in assembly.GetReferencedAssemblies()) pending.Enqueue(Assembly.Load(reference));
				foreach (MethodInfo method in assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
					if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) method.Invoke(null, null);
			}
		}

		/// <summary>Objects built inside are prefabs: they are not in the scene and do not run.</summary>
		public static GameObject Prefab(Func<GameObject> inBuild)
		{
			bool building = sBuildingPrefab;
			sBuildingPrefab = true;
			try { return inBuild(); }
			finally { sBuildingPrefab = building; }
		}

		/// <summary>Destroys everything, kept objects too, and clears input, log and platform.</summary>
		public static void Reset()
		{
			foreach (GameObject o in sObjects.ToList()) if (o.pLive && o.transform.parent == null) DestroyNow(o);
			sObjects.Clear();
			sDestroyQueue.Clear();
			Physics.sTouching.Clear();
			sPendingScene = null;
			sActiveScene = string.Empty;
			sPlatform = RuntimePlatform.LinuxPlayer;
			sNextFrame.Clear();
			AudioListener.volume = 1;
			Screen.fullScreen = true;
			Input.Clear();
			PlayerPrefs.sValues = null;
			Resources.sLoaded.Clear();
			GUI.sDrawn.Clear();
			Log.Clear();
		}

		public static void Frame()
		{
			sInFrame = true;
			Input.BeginFrame();
			List<Action> answers = sNextFrame.ToList();
			sNextFrame.Clear();
			foreach (Action answer in answers) answer();
			List<MonoBehaviour> behaviours = sObjects.Where(o => o.pLive && o.activeInHierarchy)
				.SelectMany(o => o.mComponents.OfType<MonoBehaviour>()).Where(b => b.enabled && b.mAwoken).ToList();
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.mStarted || !Runs(b)) continue;
				b.mStarted = true;
				Call(b, "Start", null);
			}
			Physics.UpdateTriggers();
			foreach (MonoBehaviour b in behaviours) if (b.mStarted && Runs(b)) Call(b, "Update", null);
			foreach (MonoBehaviour b in behaviours) if (b.mStarted && Runs(b)) Call(b, "LateUpdate", null);
			GUI.sDrawn.Clear();
			foreach (MonoBehaviour b in behaviours) if (b.mStarted && Runs(b)) Call(b, "OnGUI", null);
			ProcessDestroys();
			sInFrame = false;
			if (sPendingScene != null)
			{
				string scene = sPendingScene;
				sPendingScene = null;
				LoadScene(scene);
			}
		}

		public static void Frames(int inCount) { for (int i = 0; i < inCount; i++) Frame(); }

		/// <summary>A left click at a GUI point (y grows downward): pressed for one frame, released the next.</summary>
		public static void Click(float inX, float inY)
		{
			SetMouse(inX, inY, true);
			Frame();
			SetMouse(inX, inY, false);
			Frame();
		}

		/// <summary>Puts the mouse at a GUI point (y grows downward), with the left button held or not, for the next frames.</summary>
		public static void SetMouse(float inX, float inY, bool inHeld)
		{
			Input.sMousePosition = new Vector3(inX, Screen.height - inY, 0);
			Input.sMouseHeld[0] = inHeld;
		}

		public static void HoldKey(KeyCode inKey, int inFrames)
		{
			Input.sHeld.Add(inKey);
			Frames(inFrames);
			Input.sHeld.Remove(inKey);
		}

		/// <summary>Types the text and Enter in one frame, through Input.inputString.</summary>
		public static void Type(string inText)
		{
			Input.sInputString = inText + "\n";
			Frame();
			Input.sInputString = string.Empty;
		}

		/// <summary>The folder where PlayerPrefs.Save writes; a fresh folder starts empty.</summary>
		public static string DataFolder
		{
			get { return PlayerPrefs.sFolder; }
			set { PlayerPrefs.sFolder = value; PlayerPrefs.sValues = null; }
		}

		public static void Scroll(float inAmount)
		{
			Input.sScroll = inAmount;
			Frame();
			Input.sScroll = 0;
		}

		/// <summary>The GUI point (y grows downward) where the main camera sees a world point, or null behind it.</summary>
		public static Vector2? ToScreen(Vector3 inWorld)
		{
			Camera camera = Camera.main;
			if (camera == null) return null;
			Vector3 local = Quaternion.Inverse(camera.transform.rotation) * (inWorld - camera.transform.position);
			if (local.z <= 0) return null;
			float tan = (float)Math.Tan(camera.fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
			float x = (local.x / (local.z * tan * aspect) + 1) / 2 * Screen.width, y = (local.y / (local.z * tan) + 1) / 2 * Screen.height;
			return new Vector2(x, Screen.height - y);
		}

		internal static void WriteLine(string inLine)
		{
			Log.Add(inLine);
			if (WriteToConsole) Console.WriteLine(inLine);
		}

		internal static void RequestScene(string inName)
		{
			if (sInFrame) sPendingScene = inName;
			else LoadScene(inName);
		}

		static bool Runs(MonoBehaviour inBehaviour)
		{
			return !inBehaviour.mDestroyed && inBehaviour.enabled && inBehaviour.gameObject.pLive && inBehaviour.gameObject.activeInHierarchy;
		}

		internal static void Awake(MonoBehaviour inBehaviour)
		{
			if (sHoldAwake > 0 || inBehaviour.mAwoken || !inBehaviour.gameObject.pLive || !inBehaviour.gameObject.activeInHierarchy) return;
			inBehaviour.mAwoken = true;
			Call(inBehaviour, "Awake", null);
		}

		internal static void AwakeAll(GameObject inObject)
		{
			foreach (MonoBehaviour b in inObject.mComponents.OfType<MonoBehaviour>().ToList()) Awake(b);
			foreach (Transform child in inObject.transform.mChildren.ToList()) AwakeAll(child.gameObject);
		}

		/// <summary>Calls the message method of that name, whatever its access, the most derived one; false if there is none.</summary>
		internal static bool Call(MonoBehaviour inBehaviour, string inName, object inValue)
		{
			Type type = inBehaviour.GetType();
			if (!sMethods.TryGetValue((type, inName), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == inName && m.GetParameters().Length <= 1);
				sMethods[(type, inName)] = method;
			}
			if (method == null) return false;
			try
			{
				method.Invoke(inBehaviour, method.GetParameters().Length == 0 ? null : new[] { inValue });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void QueueDestroy(Object inObject)
		{
			if (!Object.IsNull(inObject)) sDestroyQueue.Add(inObject);
		}

		static void ProcessDestroys()
		{
			while (sDestroyQueue.Count > 0)
			{
				List<Object> queue = sDestroyQueue.ToList();
				sDestroyQueue.Clear();
				foreach (Object o in queue)
				{
					if (o is GameObject go) DestroyNow(go);
					else if (o is Component c && !(c is Transform) && !c.mDestroyed)
					{
						if (c is MonoBehaviour b && b.mAwoken) Call(b, "OnDestroy", null);
						c.mDestroyed = true;
						c.gameObject.mComponents.Remove(c);
					}
					else if (!(o is Component)) o.mDestroyed = true;
				}
			}
		}

		static void DestroyNow(GameObject inObject)
		{
			if (inObject.mDestroyed) return;
			foreach (Transform child in inObject.transform.mChildren.ToList()) DestroyNow(child.gameObject);
			foreach (Component c in inObject.mComponents.ToList())
			{
				if (c is MonoBehaviour b && b.mAwoken) Call(b, "OnDestroy", null);
				c.mDestroyed = true;
			}
			inObject.mDestroyed = true;
			if (inObject.transform.mParent != null) inObject.transform.mParent.mChildren.Remove(inObject.transform);
			sObjects.Remove(inObject);
		}
	}
}
