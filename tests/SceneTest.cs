using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads one of the example's scenes in the player and keeps what it prints.
/// </summary>
public abstract class SceneTest {
    protected StringWriter output = new StringWriter();

    protected void load(string scene) {
        System.Console.SetOut(output);
        Scenes.register();
        Player.load(scene);
        Player.frame();
    }

    protected static T find<T>(string name) {
        return Player.objects.Find(g => g.name == name).GetComponent<T>();
    }
}
