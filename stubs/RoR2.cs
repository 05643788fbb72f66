// Stand-in for the game's RoR2 assembly: the hook of its language loader.
using System;
using System.Collections.Generic;

namespace RoR2 {
    public static class Language {
        public static event Action<List<string>> collectLanguageRootFolders;

        // Host side: the game collects its language roots.
        public static void CollectLanguageRootFolders(List<string> roots) { collectLanguageRootFolders?.Invoke(roots); }
    }
}
