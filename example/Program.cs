// Plays Unity's part: builds a small scene from the project's components, runs a few frames and prints what happened.
using System;
using TordeRel;
using TordeRel.CheatGui;
using UnityEngine;

static class Program
{
    static void Main()
    {
        // As a scene file does, the fields are set before the object wakes up.
        var scene = new GameObject("Scene");
        scene.SetActive(false);
        // Find below looks for an object named "[Audio]" only after activation, so it prints what
        // waking the scene left behind.
        scene.AddComponent<PersistentSingletonFactory>().persistentSingletonPrefabs = new[] { Host.CreatePrefab("Audio") };
        var spawner = scene.AddComponent<InstantiatePrefab>();
        spawner.prefab = Host.CreatePrefab("Crate");
        // The instance is printed after each frame, which shows the frame it appears in.
        spawner.method = InstantiatePrefab.Method.Start;
        var binding = scene.AddComponent<RootBinding<string>>();
        binding.DataChanged += (before, after) => Console.WriteLine($"  binding changed: '{before}' -> '{after}'");
        scene.SetActive(true);
        Console.WriteLine("singleton: " + GameObject.Find("[Audio]"));

        // Set once before the first frame, while the DataChanged handler above prints each change
        // as it is reported.
        binding.Set("hello");
        for (int frame = 1; frame <= 3; frame++)
        {
            // The second Set comes just before the third frame runs, so the printout after that
            // frame shows how a change made mid-run is taken up.
            if (frame == 3) binding.Set("world");
            Console.WriteLine($"frame {frame}:");
            Host.RunFrame();
            Console.WriteLine($"  instance: {spawner.instance}, binding data: '{binding.Data}'");
        }

        // Cheat.Instance is created here on first use, and allowGui is set before the toggler
        // exists.
        Cheat.Instance.allowGui = true;
        var cheat = new GameObject("Cheat");
        var toggler = cheat.AddComponent<BridgeConstructorOnLongPressOrGestureToggler>();
        toggler.cheatGui = cheat.AddComponent<CheatGui>();
        // The panel starts disabled, and its state is printed after each of the two long presses.
        toggler.cheatGui.enabled = false;
        cheat.SendMessage("OnLongPress");
        Console.WriteLine("long press: cheat panel enabled " + toggler.cheatGui.enabled);
        cheat.SendMessage("OnLongPress");
        Console.WriteLine("long press: cheat panel enabled " + toggler.cheatGui.enabled);

        var popup = new GameObject("Popup");
        // The popup is its own handler. SendMessage reaches Button.OnMouseUpAsButton, which passes
        // the press on to OnButtonPressed because the handler is set.
        popup.AddComponent<TordeRel.Button>().handler = popup.AddComponent<PopupGUIButtonHandler>();
        popup.SendMessage("OnMouseUpAsButton");
        // The Social stub counts each ShowAchievementsUI call in achievementsShown.
        Console.WriteLine("button pressed: achievements shown " + Social.achievementsShown + " time(s)");
    }
}
