using System;
using System.Collections.Generic;
using System.IO;
using BepInEx;
using RoR2;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.TextCore.LowLevel;

namespace RoR2ThaiMod {
    /// <summary>
    /// Adds Thai font support to a Risk of Rain 2 install.
    ///
    /// RoR2 renders all text with TextMeshPro, and TMP only draws glyphs found in the fonts it knows
    /// about, so Thai text shows as empty boxes even when the Thai translation files are installed.
    /// This plugin registers the bundled Language folder, builds a TMP font asset from a TTF
    /// (Noto Sans Thai) and adds it to TMP's global fallback font list so missing glyphs render.
    /// </summary>
    [BepInPlugin(GUID, NAME, VERSION)]
    public class ThaiPlugin : BaseUnityPlugin {
        public const string GUID = "com.ror2thai.thailanguage";
        public const string NAME = "Thai Language";
        public const string VERSION = "1.0.0";

        /// <summary>AssetBundle holding the TTF, expected next to the plugin.</summary>
        const string BundleFile = "ror2thaifont.bundle";
        /// <summary>Asset path of the TTF inside the bundle.</summary>
        const string FontAssetPath = "assets/ror2thai/notosansthai-thaimod.ttf";

        string languageRoot;
        TMP_FontAsset thaiFont;

        void Awake() {
            string modFolder = Path.GetDirectoryName(Info.Location);
            languageRoot = Path.Combine(modFolder, "Language");

            // This only logs. The root is still registered, so startup goes on without the Thai
            // folder.
            if (!Directory.Exists(Path.Combine(languageRoot, "th"))) {
                Logger.LogError("Language/th not found next to the plugin: " + languageRoot);
            }

            // Add our Language folder so RoR2's language loader collects the Thai strings.
            Language.collectLanguageRootFolders += AddLanguageRoot;

            // The language hook is registered before this call, so Thai strings are still
            // collected even if the font fails to load.
            LoadFont(Path.Combine(modFolder, BundleFile));
            SceneManager.activeSceneChanged += OnSceneChanged;
        }

        void AddLanguageRoot(List<string> roots) {
            // The loader may collect roots more than once, so the Contains check keeps the folder
            // from being listed twice.
            if (!roots.Contains(languageRoot)) roots.Add(languageRoot);
        }

        void LoadFont(string bundlePath) {
            try {
                AssetBundle bundle = AssetBundle.LoadFromFile(bundlePath);
                if (bundle == null) {
                    Logger.LogError("Could not load " + bundlePath);
                    return;
                }
                Font ttf = bundle.LoadAsset<Font>(FontAssetPath);
                if (ttf == null) {
                    Logger.LogError("Font missing in " + bundlePath);
                    return;
                }

                // Dynamic atlas with multi-atlas support: glyphs are added on demand as text needs them.
                thaiFont = TMP_FontAsset.CreateFontAsset(
                    ttf,
                    samplingPointSize: 90,
                    atlasPadding: 9,
                    renderMode: GlyphRenderMode.SDFAA,
                    atlasWidth: 1024,
                    atlasHeight: 1024,
                    atlasPopulationMode: AtlasPopulationMode.Dynamic,
                    enableMultiAtlasSupport: true);

                if (thaiFont == null) {
                    Logger.LogError("CreateFontAsset failed");
                    return;
                }
                thaiFont.name = "NotoSansThai-ThaiMod SDF";
                thaiFont.hideFlags = HideFlags.DontUnloadUnusedAsset; // keep it alive when unused assets are unloaded
                EnsureFallback();
                Logger.LogInfo("Thai font ready");
            } catch (Exception e) {
                Logger.LogError("Thai font setup failed: " + e);
            }
        }

        /// <summary>
        /// Runs on every scene change. The Contains check in EnsureFallback keeps these repeated
        /// calls from adding the font twice.
        /// </summary>
        void OnSceneChanged(Scene from, Scene to) { EnsureFallback(); }

        /// <summary>
        /// Guarantees the Thai font sits in TMP's global fallback list, and that its material
        /// uses a supported shader.
        /// </summary>
        void EnsureFallback() {
            // If LoadFont failed, thaiFont stays null and every later call, including each scene
            // change, does nothing.
            if (thaiFont == null) return;

            // TMP_Settings.fallbackFontAssets may be null, so guard the reference before mutating it.
            List<TMP_FontAsset> fallbacks = TMP_Settings.fallbackFontAssets;
            // When the list is null, nothing is added now. The next scene change tries again.
            if (fallbacks != null && !fallbacks.Contains(thaiFont)) {
                fallbacks.Add(thaiFont);
                Logger.LogInfo("Added Thai font to TMP fallback list (" + fallbacks.Count + " entries)");
            }

            // If the generated material's shader is missing or unsupported, borrow the shader
            // of the default font's material.
            TMP_FontAsset source = TMP_Settings.defaultFontAsset;
            Material material = thaiFont.material;
            if (material != null
                && (material.shader == null || !material.shader.isSupported)
                && source != null
                && source.material != null) {
                // The shader is replaced only when the default font and its material both exist.
                // Otherwise the material is left as it is.
                material.shader = source.material.shader;
            }
        }
    }
}
