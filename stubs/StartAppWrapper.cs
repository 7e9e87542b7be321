// Stand-in for the StartApp ad SDK's Unity wrapper: a plain stand-in, no ad network. An ad is
// "loaded" by loadAd and "shown" (a line on standard output) by showAd or a back press.
namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool loaded;
        /// <summary>How many ads were shown, for the host and the tests to see.</summary>
        public static int shown;

        public static void loadAd() => loaded = true;

        public static void showAd()
        {
            if (!loaded) return;
            loaded = false;
            shown++;
            UnityEngine.Debug.Log("[StartApp] ad shown");
        }

        /// <summary>True when it takes the back press to show a loaded ad.</summary>
        public static bool onBackPressed(string gameObjectName)
        {
            if (!loaded) return false;
            showAd();
            return true;
        }
    }
}
