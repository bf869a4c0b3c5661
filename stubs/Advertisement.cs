// Stand-in for the Unity Ads SDK, not the SDK: it shows nothing and writes a line when a video ad is shown.
namespace UnityEngine.Advertisements {

    public static class Advertisement {
        internal static bool ready;

        /// <summary>Starts the SDK, which asks for a video ad to load.</summary>
        public static void Initialize(string gameId) { ready = true; }

        public static bool IsReady() => ready;

        public static void Show() { if (ready) { Engine.Say("[ad] video shown"); } }
    }
}
