// Stand-in for Unity: logging, application, screen, preferences, layers, time, attributes and asynchronous operations.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log }

    public static class Debug
    {
        public static void Log(object message, Object context = null) => Write(message, LogType.Log);
        public static void LogWarning(object message, Object context = null) => Write(message, LogType.Warning);
        public static void LogError(object message, Object context = null) => Write(message, LogType.Error);

        static void Write(object message, LogType type)
        {
            Console.WriteLine(type + ": " + message);
            Application.RaiseLog(message?.ToString(), type);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true)
            => Console.WriteLine($"DrawLine {start} -> {end} {color} {duration}s");
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor,
        WSAPlayerX86, WSAPlayerX64, WSAPlayerARM, PS4, XboxOne
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, LogType type) => logMessageReceived?.Invoke(condition, Environment.StackTrace, type);

        /// <summary>
        /// Always true in this stub, whereas in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;

        /// <summary>The host's side: settable; by default the system it runs on.</summary>
        public static RuntimePlatform platform { get; set; } =
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
    }

    /// <summary>The host's side sets the screen; a dpi of 0 means the density is unknown.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; }
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which writes the preferences to disk.
        /// </summary>
        public static void Save() { }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        /// <summary>
        /// Only the built-in names are known here, so a layer named in the project's settings gives
        /// -1, unlike Unity.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(builtIn, layerName);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public sealed class SpaceAttribute : Attribute { }

    public class AsyncOperation
    {
        public bool isDone { get; private set; }
        /// <summary>
        /// A handler added after Finish is never called in this stub, whereas Unity calls it at
        /// once when the operation is already done.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }
}

namespace UnityEngine.Profiling
{
    /// <summary>Writes each ended sample with its time to the console.</summary>
    public static class Profiler
    {
        static readonly Stack<(string name, Stopwatch watch)> samples = new Stack<(string, Stopwatch)>();

        public static void BeginSample(string name) => samples.Push((name, Stopwatch.StartNew()));
        public static void BeginSample(string name, Object targetObject) => BeginSample(name + " " + targetObject?.name);

        public static void EndSample()
        {
            var (name, watch) = samples.Pop();
            // Prints each sample, unlike Unity, which records it for the Profiler window instead.
            Console.WriteLine($"Profiler sample {name}: {watch.Elapsed.TotalMilliseconds} ms");
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        UnityAction<T0> listeners;

        public void AddListener(UnityAction<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}
