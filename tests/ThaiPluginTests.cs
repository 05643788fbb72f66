/*
 * Tests run ThaiPlugin through the stub loader and observe it through its console log and the
 * shared TMP_Settings state. Load points the plugin's recorded Location at a chosen folder,
 * redirects Console, and creates the plugin as a component, returning what it logged. Plugins from
 * earlier tests stay hooked, so each test resets TMP_Settings before it loads.
 */
using System.IO.Compression;
using BepInEx;
using BepInEx.Bootstrap;
using RoR2;
using RoR2ThaiMod;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so no two tests share the static hooks at once. Earlier tests' plugins stay hooked.
public class ThaiPluginTests {
    static string Load(string dir) {
        // The plugin's folder is taken from this Location, so dir decides where Language/th and
        // the font bundle are looked for.
        Chainloader.PluginInfos[ThaiPlugin.GUID] = new PluginInfo { Location = Path.Combine(dir, "ThaiPlugin.dll") };
        var log = new StringWriter();
        // Console stays redirected until the next Load replaces it.
        Console.SetOut(log);
        new GameObject("plugin").AddComponent<ThaiPlugin>();
        return log.ToString();
    }

    [Fact]
    public void LanguageRootIsCollectedOnceEvenWithoutThaiFolder() {
        string dir = Directory.CreateTempSubdirectory().FullName;
        Assert.Contains("Language/th not found", Load(dir));
        List<string> roots = [];
        // Collecting twice must still add the root only once, even without a th folder.
        Language.CollectLanguageRootFolders(roots);
        Language.CollectLanguageRootFolders(roots);
        Assert.Single(roots, Path.Combine(dir, "Language"));
    }

    [Fact]
    public void FontIsAddedToFallbackList() {
        TMP_Settings.fallbackFontAssets = [];
        Assert.Contains("Thai font ready", Load(AppContext.BaseDirectory));
        TMP_FontAsset font = Assert.Single(TMP_Settings.fallbackFontAssets);
        Assert.Equal("NotoSansThai-ThaiMod SDF", font.name);
        Assert.Equal(HideFlags.DontUnloadUnusedAsset, font.hideFlags);
    }

    [Theory]
    [InlineData(false, "Could not load")]
    [InlineData(true, "Font missing")]
    public void BadBundleIsLoggedAndAddsNothing(bool emptyBundle, string error) {
        string dir = Directory.CreateTempSubdirectory().FullName;
        // Without this file the bundle can't load; an empty archive loads but holds no font.
        if (emptyBundle) ZipFile.Open(Path.Combine(dir, "ror2thaifont.bundle"), ZipArchiveMode.Create).Dispose();
        TMP_Settings.fallbackFontAssets = [];
        Assert.Contains(error, Load(dir));
        Assert.Empty(TMP_Settings.fallbackFontAssets);
    }

    [Fact]
    public void SceneChangeAddsFontOnceAndBorrowsDefaultShaderOnlyWhenItCan() {
        TMP_Settings.fallbackFontAssets = null;
        TMP_Settings.defaultFontAsset = null;
        // A null fallback list and default font at load must not produce an error.
        Assert.DoesNotContain("Error", Load(AppContext.BaseDirectory));
        List<TMP_FontAsset> fallbacks = TMP_Settings.fallbackFontAssets = [];
        SceneManager.LoadScene("a");
        TMP_Settings.defaultFontAsset = new TMP_FontAsset();
        SceneManager.LoadScene("b");
        Assert.Contains(fallbacks, font => font.name == "NotoSansThai-ThaiMod SDF");
        // Two scene loads, plus earlier tests' plugins, must still leave each font in the list
        // once.
        Assert.Equal(fallbacks.Distinct().Count(), fallbacks.Count);
        // No default font, or one without a material: the shader is left.
        Assert.All(fallbacks, font => Assert.Null(font.material.shader));

        var game = new Shader("game", true);
        TMP_Settings.defaultFontAsset.material = new Material { shader = game };
        // A false flag marks the shader unsupported, so the next scene swaps in the default font's
        // game shader.
        fallbacks.ForEach(font => font.material.shader = new Shader("unsupported", false));
        SceneManager.LoadScene("c");
        Assert.All(fallbacks, font => Assert.Same(game, font.material.shader));
    }
}
