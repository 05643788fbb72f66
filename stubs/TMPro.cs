// Stand-in for TextMeshPro: font assets and the global settings that hold the fallback list.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.TextCore.LowLevel;

namespace TMPro {
    public enum AtlasPopulationMode { Dynamic }

    public class TMP_FontAsset : Object {
        public Material material;

        // Makes no glyphs or atlas, only TMP's SDF material.
        public static TMP_FontAsset CreateFontAsset(Font font, int samplingPointSize, int atlasPadding,
            GlyphRenderMode renderMode, int atlasWidth, int atlasHeight, AtlasPopulationMode atlasPopulationMode,
            bool enableMultiAtlasSupport) {
            return new TMP_FontAsset { material = new Material { shader = Shader.Find("TextMeshPro/Distance Field") } };
        }
    }

    public static class TMP_Settings {
        // Null until the host sets them.
        public static List<TMP_FontAsset> fallbackFontAssets;
        public static TMP_FontAsset defaultFontAsset;
    }
}
