// Stand-in for the Unity engine: objects, components, bundles and scenes, with nothing rendered.
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Reflection;

namespace UnityEngine {
    public enum HideFlags { DontUnloadUnusedAsset = 32 }

    public class Object {
        public string name;
        public HideFlags hideFlags;
    }

    public class MonoBehaviour : Object { }

    public class GameObject : Object {
        public GameObject(string name) { this.name = name; }

        // Host side: the engine sends a new component Awake.
        public T AddComponent<T>() where T : MonoBehaviour, new() {
            T component = new T();
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public class Font : Object { }

    public class Material : Object {
        public Shader shader;
    }

    public class Shader : Object {
        static readonly Dictionary<string, Shader> held = new Dictionary<string, Shader>();
        public bool isSupported;

        // Host side: a shader the game holds, supported as the graphics device says.
        public Shader(string name, bool isSupported) {
            held[this.name = name] = this;
            this.isSupported = isSupported;
        }

        public static Shader Find(string name) { return held.TryGetValue(name, out Shader shader) ? shader : null; }
    }

    // A bundle here is a zip archive whose entry names are asset paths.
    public class AssetBundle : Object {
        ZipArchive zip;

        public static AssetBundle LoadFromFile(string path) {
            try {
                return new AssetBundle { zip = ZipFile.OpenRead(path) };
            } catch (Exception) {
                return null;
            }
        }

        public T LoadAsset<T>(string name) where T : Object, new() { return zip.GetEntry(name) != null ? new T() : null; }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        static Scene active;
        public static event Action<Scene, Scene> activeSceneChanged;

        // Host side: makes the scene the active one.
        public static void LoadScene(string name) {
            Scene old = active;
            activeSceneChanged?.Invoke(old, active = new Scene { name = name });
        }
    }
}

namespace UnityEngine.TextCore.LowLevel {
    public enum GlyphRenderMode { SDFAA }
}
