// Stand-in for the Unity engine's UnityEngine.SceneManagement: loading a scene drops every object not kept by
// DontDestroyOnLoad at the end of the frame and asks the host to build the named scene.
namespace UnityEngine.SceneManagement
{
	public partial struct Scene
	{
		public string name { get; internal set; }
	}

	public static partial class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineHost.pendingScene = sceneName; }
		public static Scene GetActiveScene() { return new Scene { name = EngineHost.activeScene }; }
	}
}
