// Stand-in for the BepInEx mod loader: plugin base class, logger and the loader's plugin table.
using System;
using System.Collections.Generic;
using BepInEx.Logging;

namespace BepInEx {
    public class BepInPlugin : Attribute {
        public readonly string GUID, Name;

        public BepInPlugin(string guid, string name, string version) { GUID = guid; Name = name; }
    }

    public class PluginInfo {
        public string Location;
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour {
        public PluginInfo Info;
        protected ManualLogSource Logger;

        protected BaseUnityPlugin() {
            var meta = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            if (!Bootstrap.Chainloader.PluginInfos.TryGetValue(meta.GUID, out Info)) {
                Info = new PluginInfo { Location = GetType().Assembly.Location };
            }
            Logger = new ManualLogSource(meta.Name);
        }
    }
}

namespace BepInEx.Bootstrap {
    public static class Chainloader {
        // Host side: GUID to PluginInfo, as the loader records the plugins it finds.
        public static Dictionary<string, PluginInfo> PluginInfos = new Dictionary<string, PluginInfo>();
    }
}

namespace BepInEx.Logging {
    public class ManualLogSource {
        readonly string name;

        public ManualLogSource(string name) { this.name = name; }

        /// <summary>
        /// In this stub, log lines go straight to Console, which the tests capture; BepInEx's
        /// ManualLogSource instead raises log events for its listeners.
        /// </summary>
        public void LogInfo(object data) { Console.WriteLine("[Info:" + name + "] " + data); }

        public void LogError(object data) { Console.WriteLine("[Error:" + name + "] " + data); }
    }
}
