// Stand-in for UnityEngine.Application and Debug: the platform is Android (the game's), Quit ends
// the player, OpenURL prints the address (the browser), logs go to the console.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineLoop.QuitRequested = true;
            Console.WriteLine("[Application] Quit");
        }

        public static void OpenURL(string inUrl) => Console.WriteLine("[Browser] open " + inUrl);
    }

    public static class Debug
    {
        public static void Log(object inMessage) => Console.WriteLine(inMessage);
        public static void LogWarning(object inMessage) => Console.WriteLine("Warning: " + inMessage);
        public static void LogError(object inMessage) => Console.Error.WriteLine("Error: " + inMessage);
        public static void LogErrorFormat(string inFormat, params object[] inArgs) => LogError(string.Format(inFormat, inArgs));
    }
}
