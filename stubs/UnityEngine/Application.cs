// Stand-in for Unity's Application: Quit and OpenURL are recorded in Host.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform => Host.Platform;

        public static void Quit() => Host.QuitRequested = true;

        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
    }
}
