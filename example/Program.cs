// The example plays the engine's part: it builds the scene, runs frames at 60 a second, and turns
// typed lines into taps and drags on the top screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the scene that Scene.Build makes from typed commands. Every Run ends with one more frame,
/// so a command's messages, its Destroy calls and any newly pushed panel have settled before the
/// top screen's name is checked.
/// </summary>
public class Game {
    /// <summary>
    /// Wait turns seconds into frames of this length by rounding, so 0.05 s is 3 frames.
    /// </summary>
    const float FrameTime = 1f / 60;
    readonly GameObject uiRoot;
    /// <summary>
    /// Name of the top screen that was printed last; "screen:" is printed only when Top.name
    /// differs from it.
    /// </summary>
    string shown;

    public Game() {
        // Engine's object, timer and coroutine lists are static, so without this a second Game
        // would share the first one's scene.
        Engine.Reset();
        uiRoot = Scene.Build();
        // The first frame runs GameNavigationController.Start, which pushes the MainMenu copy.
        // Until then the UI root has no child and Top would fail. 0.05 s gives 3 frames, plus the
        // one that Run adds.
        Run("wait 0.05");
    }

    /// <summary>The screen on top: the newest panel under the UI root.</summary>
    public GameObject Top { get { return uiRoot.transform.GetChild(uiRoot.transform.childCount - 1).gameObject; } }

    /// <summary>PATH's first name is looked for anywhere under the top screen, the rest child by child.</summary>
    public GameObject Find(string path) {
        string[] names = path.Split('/');
        // Breadth-first from the top screen itself, so the shallowest match wins, with earlier
        // siblings first; inactive objects are searched too.
        var queue = new System.Collections.Generic.Queue<Transform>(new[] { Top.transform });
        while (queue.Count > 0) {
            Transform t = queue.Dequeue();
            if (t.name == names[0]) {
                // Only the first object named names[0] is tried: if the rest of the path fails
                // under it, the result is null even when another match would fit. For example,
                // "TopBar/3" finds TopBar, then its direct child "3".
                foreach (string name in names.Skip(1)) t = Child(t, name);
                // Child returns a plain null for a missing step, so the ?. stops there.
                return t?.gameObject;
            }
            for (int i = 0; i < t.childCount; i++) queue.Enqueue(t.GetChild(i));
        }
        return null;
    }

    static Transform Child(Transform t, string name) {
        if (t == null) return null;
        for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).name == name) return t.GetChild(i);
        return null;
    }

    public void Run(string line) {
        // An empty line leaves no words, so FirstOrDefault gives null and the default branch
        // prints the help. A missing argument throws IndexOutOfRangeException and a bad number
        // throws FormatException; Main catches both.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault()) {
            case "tap":
                Reach(words[1])?.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                break;
            case "drag":
                Drag(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "stir":
                GameObject spoon = Reach(words[1]);
                if (spoon == null) break;
                // Unlike tap and drag, these two messages require a receiver, so a spoon without
                // one prints a warning.
                spoon.SendMessage("SpoonDragged");
                // Frames run between the two messages; "stir Spoon 2" plays 120 of them.
                Wait(Seconds(words[2]));
                spoon.SendMessage("SpoonDraggedEnd");
                break;
            case "wait":
                Wait(Seconds(words[1]));
                break;
            case "look":
                Look(Top.transform, "");
                break;
            default:
                Console.WriteLine("commands: tap PATH | drag PATH [TARGET] | stir PATH SECONDS | wait SECONDS | look");
                break;
        }
        Engine.Frame(FrameTime);
        // The assignment inside the expression updates shown only when the name changes.
        if (Top.name != shown) Console.WriteLine("screen: " + (shown = Top.name));
    }

    /// <summary>
    /// InvariantCulture makes "0.5" parse the same in every locale.
    /// </summary>
    static float Seconds(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static void Wait(float seconds) {
        // Rounds to whole frames: 1 s is 60 frames, 0.01 s rounds 0.6 up to 1, and 0.005 s rounds
        // 0.3 down to none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Engine.Frame(FrameTime);
    }

    /// <summary>As NGUI's raycast: only an active object whose collider, if any, is on.</summary>
    GameObject Reach(string path) {
        GameObject go = Find(path);
        Collider collider = go?.GetComponent<Collider>();
        // A pulsing button's collider starts disabled, so it cannot be tapped until its panel
        // turns the collider on.
        if (go != null && go.activeInHierarchy && (collider == null || collider.enabled)) return go;
        Console.WriteLine("nothing to reach at " + path);
        return null;
    }

    /// <summary>Press, move onto the target (the physics' trigger if both colliders meet), release.</summary>
    void Drag(string path, string targetPath) {
        GameObject go = Reach(path);
        if (go == null) return;
        // The target goes through Find rather than Reach, so it may be inactive here; the trigger
        // check below tests that.
        GameObject target = targetPath == null ? null : Find(targetPath);
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        // With a target, the delta is target minus source in world terms: a Jug at (-300,-100,0)
        // dropped on a machine at the origin moves by (300,100,0). Without a target it moves by
        // (80,80,0).
        Vector3 to = target != null ? target.transform.position : go.transform.position + new Vector3(80, 80, 0);
        go.SendMessage("OnDrag", to - go.transform.position, SendMessageOptions.DontRequireReceiver);
        Collider targetCollider = target?.GetComponent<Collider>();
        // The trigger is sent only when the object really reached the target, which fails if
        // nothing moved it on OnDrag. The target's collider must be on and the target active,
        // while the source's collider is not checked here.
        if (targetCollider != null && targetCollider.enabled && target.activeInHierarchy && (go.transform.position - to).magnitude < 1)
            go.SendMessage("OnTriggerEnter", targetCollider, SendMessageOptions.DontRequireReceiver);
        // Release is sent even when no trigger fired.
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }

    static void Look(Transform t, string indent) {
        // An inactive object hides its whole subtree from the listing.
        if (!t.gameObject.activeInHierarchy) return;
        string line = indent + t.name;
        UIWidget widget = t.GetComponent<UIWidget>();
        UITexture texture = widget as UITexture;
        if (texture?.mainTexture != null) line += " texture " + texture.mainTexture.name;
        // The colour comparison is exact, so any tint or alpha change away from white is shown.
        if (widget != null && !widget.color.Equals(Color.white)) line += " colour " + widget.color;
        if (texture != null && texture.fillAmount < 1) line += " fill " + texture.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        if (t.GetComponent<Collider>() is Collider c && !c.enabled) line += " (off)";
        Console.WriteLine(line);
        // Each level of depth adds two spaces.
        for (int i = 0; i < t.childCount; i++) Look(t.GetChild(i), indent + "  ");
    }
}

public static class Program {
    public static void Main() {
        var game = new Game();
        string line;
        // Reads until end of input, echoing each line so the output shows which command produced
        // what follows.
        while ((line = Console.ReadLine()) != null) {
            Console.WriteLine("> " + line);
            try {
                game.Run(line);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
                Console.WriteLine("commands: tap PATH | drag PATH [TARGET] | stir PATH SECONDS | wait SECONDS | look");
            }
        }
    }
}
