// Stand-in for UnityEngine.Application (Unity engine): OpenURL prints the address, no browser.
namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }
}
