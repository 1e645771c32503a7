// A stand-in for the Unity engine: loads the levels that the host registers, runs the frames and passes on a quit.
using System;

namespace UnityEngine {

	public static class Application {
		// The levels' layouts, registered by the host.
		public static Action[] levels;
		public static event Action quitting;

		public static int loadedLevel { get; private set; }

		// Clears the scene and lays the level out again.
		public static void LoadLevel(int level) {
			foreach (GameObject obj in GameObject.scene) {
				obj.destroyed = true;
			}
			GameObject.scene.Clear();
			GameObject.dying.Clear();
			loadedLevel = level;
			levels[level]();
			GameObject.Wake(0);
		}

		// Tells the host to end.
		public static void Quit() {
			if (quitting != null) {
				quitting();
			}
		}

		// One frame: Start where it is due, Update, the coroutines that are due, LateUpdate; then the destroyed objects go.
		public static void RunFrame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts) {
				if (!script.started && script.gameObject.activeInHierarchy) {
					script.started = true;
					script.Send("Start");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.gameObject.activeInHierarchy) {
					script.Send("Update");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.gameObject.activeInHierarchy) {
					script.RunCoroutines();
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.gameObject.activeInHierarchy) {
					script.Send("LateUpdate");
				}
			}
			Input.mouseWasHeld = Input.mouseHeld;
			GameObject.DestroyDying();
		}
	}
}
