using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part: loads "title", then takes one command a line, for what time or a
/// person does.
/// </summary>
public static class Program {
    public static void Main() {
        Scenes.register();
        Player.load("title");

        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            float seconds;
            if (words[0] == "quit") { return; }
            else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Player.run(seconds); }
            else if (words[0] == "click") { click(arg); }
            else if (words[0] == "show") { show(); }
            else if (words[0] != "") { Console.WriteLine("Unknown command: " + line.Trim()); }
        }
    }

    private static void click(string name) {
        foreach (GameObject g in Player.objects) {
            Button b = g.GetComponent<Button>();
            if (g.name == name && b != null && g.activeInHierarchy) {
                b.onClick.Invoke();
                return;
            }
        }
        Console.WriteLine("No active button named " + name);
    }

    private static void show() {
        Console.WriteLine("Scene " + Player.scene + ":");
        foreach (GameObject g in Player.objects) {
            if (g.transform.parent == null) { show(g.transform, "  "); }
        }
    }

    private static void show(Transform t, string indent) {
        GameObject g = t.gameObject;
        string line = indent + g.name + (g.activeSelf ? "" : " (inactive)");
        Renderer r = g.GetComponent<Renderer>();
        Canvas c = g.GetComponent<Canvas>();
        if (r != null && !r.enabled) { line += " [Renderer off]"; }
        if (c != null && !c.enabled) { line += " [Canvas off]"; }
        if (t.localScale.x != 1 || t.localScale.y != 1 || t.localScale.z != 1) { line += " scale " + t.localScale; }
        Console.WriteLine(line);

        for (int i = 0; i < t.childCount; i++) { show(t.GetChild(i), indent + "  "); }
    }
}
