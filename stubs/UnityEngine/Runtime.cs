// Stand-in for the Unity engine (not Unity itself): the clock, log, application paths, device
// info, yield instructions and attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = 0f;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        /// <summary>When false, Log prints nothing (errors always print).</summary>
        public static bool Verbose = true;
        public static void Log(object message) { if (Verbose) Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>The folder named by GAME_DATA, else one under the system's temp folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Here the same folder as persistentDataPath, whereas Unity points it at the build's own
        /// read-only StreamingAssets folder.
        /// </summary>
        public static string streamingAssetsPath { get { return persistentDataPath; } }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Built from the machine name here; Unity reads a platform device identifier instead.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName.ToLowerInvariant() + "-device"; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitWhile : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
