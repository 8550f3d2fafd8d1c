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

		public static void LoadLevel(int inIndex) { EngineHost.RequestScene(EngineHost.sSceneOrder[inIndex]); }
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
	}
}
