using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene and sees what the scripts logged and wrote to the console.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<string> logs = new List<string>();
    protected readonly StringWriter console = new StringWriter();
    readonly TextWriter original = Console.Out;

    protected SceneTest()
    {
        Host.Reset();
        Application.logMessageReceived += OnLog;
        Console.SetOut(console);
    }

    void OnLog(string condition, string stackTrace, LogType type) => logs.Add(type + ": " + condition);

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Console.SetOut(original);
        Host.Reset();
    }

    protected static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
            Host.RunFrame();
    }
}
