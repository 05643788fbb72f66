// Plays the host: BepInEx loads the plugin, the game changes scenes and collects languages.
using BepInEx;
using BepInEx.Bootstrap;
using RoR2;
using RoR2ThaiMod;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// The build puts the plugin beside this program.
string folder = args.Length > 0 ? args[0] : AppContext.BaseDirectory;
TMP_Settings.defaultFontAsset = new TMP_FontAsset { material = new Material { shader = new Shader("Game/UI", true) } };
TMP_Settings.fallbackFontAssets = [];

Chainloader.PluginInfos[ThaiPlugin.GUID] = new PluginInfo { Location = Path.Combine(folder, "ThaiPlugin.dll") };
new GameObject(ThaiPlugin.NAME).AddComponent<ThaiPlugin>();
SceneManager.LoadScene("title");
SceneManager.LoadScene("lobby");

List<string> roots = [];
Language.CollectLanguageRootFolders(roots);
Language.CollectLanguageRootFolders(roots);
foreach (string root in roots) Console.WriteLine("Language root: " + root);
foreach (TMP_FontAsset font in TMP_Settings.fallbackFontAssets)
    Console.WriteLine($"Fallback font: {font.name}, shader {font.material.shader?.name}, {font.hideFlags}");
