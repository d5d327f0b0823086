// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the load happens at the end
// of the frame, through the host's scene builders.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Player.pending = sceneName;
		}
	}
}
