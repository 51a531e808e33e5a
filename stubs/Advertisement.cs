// Ad service stand-in for UnityEngine.Advertisements: an ad is always ready, and showing one only
// logs that it was shown. No ad network is reached.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() { return true; }

        public static void Show() { Debug.Log("Advertisement: an ad was shown"); }
    }
}
