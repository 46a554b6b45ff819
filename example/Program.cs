/*
 * Reads one command per line from standard input after registering the scenes and loading "title",
 * and stops at end of input or on "quit". "wait" runs frames, "click" invokes a button's onClick,
 * "see" and "lose" set an image target's status, and "show" prints the scene tree and the fairy's
 * materials. Each command looks its object up through find, which scans Player.objects, so it acts
 * on whatever scene is loaded at that moment.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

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
            // Splits at the first space only, so "click Menu" gives the command and the rest of
            // the line as one argument; a blank line gives an empty command, which is ignored.
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            // If the number after "wait" does not parse with the invariant culture, the command
            // falls through to the unknown-command message; "wait 1" runs ten frames of
            // Player.step.
            float seconds;
            if (words[0] == "quit") { return; }
            else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Player.run(seconds); }
            else if (words[0] == "click") { click(arg); }
            else if (words[0] == "show") { show(); }
            else if (words[0] == "see" || words[0] == "lose") { track(arg, words[0] == "see" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NO_POSE); }
            else if (words[0] != "") { Console.WriteLine("Unknown command: " + line.Trim()); }
        }
    }

    /// <summary>
    /// Returns the first component of type T, in Player.objects order, that match accepts, or null;
    /// only each object's first T is tested.
    /// </summary>
    private static T find<T>(Func<T, bool> match) where T : Component {
        foreach (GameObject g in Player.objects) {
            T c = g.GetComponent<T>();
            if (c != null && match(c)) { return c; }
        }
        return null;
    }

    private static void click(string name) {
        // Buttons that are inactive, or that sit under an inactive parent, are skipped, so hidden
        // UI cannot be clicked.
        Button b = find<Button>(x => x.gameObject.name == name && x.gameObject.activeInHierarchy);
        if (b != null) { b.onClick.Invoke(); }
        else { Console.WriteLine("No active button named " + name); }
    }

    // The camera finds (tracked) or loses (no pose) the image target of that name.
    private static void track(string name, TrackableBehaviour.Status status) {
        TrackableBehaviour tb = find<TrackableBehaviour>(x => x.TrackableName == name);
        if (tb != null) { tb.setStatus(status); }
        else { Console.WriteLine("No image target named " + name); }
    }

    private static void show() {
        Console.WriteLine("Scene " + Player.scene + ":");
        foreach (GameObject g in Player.objects) {
            if (g.transform.parent == null) { show(g.transform, "  "); }
        }

        MasterFairy mf = find<MasterFairy>(x => true);
        if (mf == null) { return; }
        // Prints the hair material first, then the skin materials, then the rest; the texture part
        // is left out when mainTexture is null or destroyed.
        foreach (Material m in new[] { mf.hairMat }.Concat(mf.skinMats).Concat(mf.mats)) {
            Console.WriteLine("  material " + m.name + " " + m.color + (m.mainTexture ? " texture " + m.mainTexture.name : ""));
        }
        Console.WriteLine("  wing speeds " + mf.wingControls[0].speed + ", " + mf.wingControls[1].speed);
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
