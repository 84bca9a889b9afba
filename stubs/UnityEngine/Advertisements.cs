// Stand-in for the Unity Ads service: no ad network is reached; showing an ad prints a line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show() { System.Console.WriteLine("ad shown"); }
    }
}
