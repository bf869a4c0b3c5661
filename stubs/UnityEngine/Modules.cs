// Stand-in for the Unity engine, not the engine: the UI, EventSystems and SceneManagement members that the game's
// scripts call.
using System.Linq;

namespace UnityEngine.UI {

    public class Text : Behaviour {
        string value;

        public string text {
            get => value;
            set { this.value = value; Engine.Say($"[text] {gameObject.name}: \"{value}\""); }
        }
    }
}

namespace UnityEngine.EventSystems {

    public class EventSystem : MonoBehaviour {
        public static EventSystem current { get; internal set; }

        private void Awake() { current = this; }

        /// <summary>True for a touch that began on a button.</summary>
        public bool IsPointerOverGameObject(int pointerId) => Input.touches.Any(t => t.fingerId == pointerId && t.onButton);
    }
}

namespace UnityEngine.SceneManagement {

    public enum LoadSceneMode { Single, Additive }

    public struct Scene {
        public int buildIndex { get; internal set; }
    }

    /// <summary>Loads happen at the next frame. Single unloads every scene, but objects kept with
    /// DontDestroyOnLoad, and makes the new one active; Additive adds it and leaves the active scene.</summary>
    public static class SceneManager {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };

        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) {
            Engine.loads.Add((Engine.scenes.FindIndex(s => s.name == sceneName), mode, new AsyncOperation()));
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) {
            var op = new AsyncOperation();
            Engine.loads.Add((sceneBuildIndex, LoadSceneMode.Single, op));
            return op;
        }
    }
}
