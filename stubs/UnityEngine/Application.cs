// Stand-in for the Unity engine (UnityEngine): the application, scene loading and the debug log.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17,
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.sPlatform; } }

		public static bool isEditor { get { return false; } }

		/// <summary>
		/// The page of a web build: a purchase page that is opened closes, on the next frame, with
		/// nothing bought, telling the named object so.
		/// </summary>
		public static void ExternalCall(string inFunctionName, params object[] inArgs)
		{
			GameObject target = GameObject.Find((string)inArgs[0]);
			if (inFunctionName == "OpenCashPurchasePage") EngineHost.sNextFrame.Add(() => target.SendMessage("EndCashPurchase"));
			else if (inFunctionName == "OpenMembershipPurchasePage") EngineHost.sNextFrame.Add(() => target.SendMessage("EndMembershipPurchase", 0));
		}

		public static void LoadLevel(int inIndex) { EngineHost.RequestScene(EngineHost.sSceneOrder[inIndex]); }
	}

	/// <summary>Marks a static method that runs once before the first scene loads.</summary>
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : System.Attribute {}

	public class AudioClip : Object {}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void Log(object inMessage) { EngineHost.WriteLine(inMessage?.ToString()); }

		public static void LogWarning(object inMessage) { EngineHost.WriteLine("Warning: " + inMessage); }

		public static void LogError(object inMessage) { EngineHost.WriteLine("Error: " + inMessage); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string inSceneName) { EngineHost.RequestScene(inSceneName); }

		public static Scene GetActiveScene() { return new Scene { name = EngineHost.sActiveScene }; }

		/// <summary>Raised with the previous and the next scene when a load switches the active scene, before the next one is built.</summary>
		public static event System.Action<Scene, Scene> activeSceneChanged;

		internal static void ChangeActiveScene(string inNext)
		{
			Scene previous = GetActiveScene();
			EngineHost.sActiveScene = inNext;
			if (activeSceneChanged != null) activeSceneChanged(previous, GetActiveScene());
		}
	}
}
