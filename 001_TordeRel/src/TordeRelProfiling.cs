/*
 * Wraps Unity profiler samples and stopwatch timings in disposable structs so that a using block
 * closes them. Profile begins a named sample and returns a struct whose Dispose ends it.
 * MeasureTime starts a stopwatch and returns a struct whose Dispose stops the watch and logs the
 * elapsed milliseconds through a format pattern.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Profiling;
using Debug = UnityEngine.Debug;

public class TordeRelProfiling
{
    public struct EndProfileOnDispose : IDisposable
    {
        bool _isDiposed;

        public void Dispose()
        {
            if (!_isDiposed) {
                _isDiposed = true;
                Profiler.EndSample();
            }
        }
    }

    /// <summary>
    /// Every BeginSample needs a matching EndSample; the returned struct's Dispose supplies it, and
    /// its _isDiposed flag stops a second EndSample from the same copy.
    /// </summary>
    public static EndProfileOnDispose Profile(string profilerName)
    {
        Profiler.BeginSample(profilerName);
        return default(EndProfileOnDispose);
    }

    public static EndProfileOnDispose Profile(string profilerName, UnityEngine.Object target)
    {
        Profiler.BeginSample(profilerName, target);
        return default(EndProfileOnDispose);
    }

    public struct LogTimeOnDispose : IDisposable
    {
        public Stopwatch watch;
        public string logPattern;

        public void Start(string logPattern = "{0}")
        {
            // If the pattern has no {0}, " {0}" is appended so the milliseconds still appear; for
            // example, "Load" becomes "Load {0}" and logs "Load 42".
            if (!logPattern.Contains("{0}")) {
                logPattern += " {0}";
            }
            this.logPattern = logPattern;
            // A watch that is already running is left alone, but the pattern has already been
            // replaced.
            if (watch != null && watch.IsRunning) {
                Debug.LogWarning("Stopwatch already running!");
                return;
            }
            // Reset creates the stopwatch on first use and otherwise zeroes the existing one.
            Reset();
            watch.Start();
        }

        public void Reset()
        {
            if (watch == null) {
                watch = new Stopwatch();
            }
            else {
                watch.Reset();
            }
        }

        public void Stop()
        {
            if (!watch.IsRunning) {
                Debug.LogWarning("Watch was not running!");
                return;
            }

            watch.Stop();

            Debug.Log(string.Format(logPattern, watch.ElapsedMilliseconds));
        }

        public void Dispose()
        {
            // Dispose after an explicit Stop does nothing, so the time is logged only once.
            if (!watch.IsRunning) {
                return;
            }

            Stop();
        }
    }

    public static LogTimeOnDispose MeasureTime(string logPattern = "{0}")
    {
        var t = new LogTimeOnDispose();
        t.Start(logPattern);
        return t;
    }
}
