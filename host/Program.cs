using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine host's part: loads the first build scene, then reads the player's actions, one a line, until
/// the input ends or the game quits. What the game's scripts do is written out by the engine stand-in.
/// </summary>
public static class Host {

    /// <summary>The public methods that the game's buttons call.</summary>
    static readonly string[] Buttons = { "Play", "ShowExitForm", "Quit", "Pause", "Restart", "Back" };

    public static void Main() {
        Start(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
              ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "bike-rider", "playerprefs.txt"));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) { Do(line); }
    }

    public static void Start(string playerPrefsPath) {
        Engine.Reset(playerPrefsPath);
        Engine.scenes.AddRange(Scenes.Build);
        SceneManager.LoadScene(0);
        Engine.Run(Engine.Step);
    }

    public static void Do(string line) {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) { return; }
        if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
            Engine.Run(seconds);
            Motion();
        }else if (w[0] == "tap" && (w.Length == 1 || w.Length == 2 && w[1] == "ui")) {
            Engine.Tap(w.Length == 2);
            Engine.Run(Engine.Step);
        }else if (w.Length == 1 && w[0] == "coin") {
            Meet(Find<Player>(), GameObject.FindGameObjectsWithTag("Coin").FirstOrDefault());
        }else if (w.Length == 1 && w[0] == "crash") {
            Meet(Find<Player>(), GameObject.FindGameObjectsWithTag("Obstekel").FirstOrDefault());
        }else if (w.Length == 1 && w[0] == "pass") {
            Meet(Find<DestroyManager>(), GameObject.FindGameObjectsWithTag("Obstekel").Concat(GameObject.FindGameObjectsWithTag("CoinGroup"))
                .OrderBy(o => o.GetInstanceID()).FirstOrDefault());
        }else if (!(Buttons.Contains(w[0]) && Press(w))) {
            Console.WriteLine($"? cannot read \"{line}\"");
        }
    }

    /// <summary>As a UI Button's OnClick: calls the public method on the script on screen that has it.</summary>
    static bool Press(string[] w) {
        var args = w.Skip(1).Select(a => bool.TryParse(a, out var b) ? (object)b : null).ToArray();
        if (args.Contains(null)) { return false; }
        foreach (var b in Engine.Behaviours()) {
            var m = b.GetType().GetMethod(w[0]);
            if (m != null && m.GetParameters().Length == args.Length) { m.Invoke(b, args); return true; }
        }
        Console.WriteLine($"? no {w[0]} button on screen");
        return true;
    }

    static GameObject Find<T>() where T : MonoBehaviour => Engine.Behaviours().OfType<T>().FirstOrDefault()?.gameObject;

    static void Meet(GameObject a, GameObject b) {
        if (a == null || b == null) { Console.WriteLine("? nothing there to meet"); }
        else if (!Physics2D.Contact(a, b)) { Console.WriteLine($"? no contact between {a.name} and {b.name}"); }
    }

    /// <summary>Where the moving things stand: the first scroller's texture offset, the first wheel and spinning
    /// object's angle.</summary>
    static void Motion() {
        var moving = Engine.Behaviours().Where(b => b is Scroller || b is PutarRoda || b is PutarObj).GroupBy(b => b.GetType())
            .Select(g => g.First() is Scroller s ? $"{s.gameObject.name} offset {s.GetComponent<Renderer>().material.mainTextureOffset.x:0.00}"
                                                 : $"{g.First().gameObject.name} at {g.First().transform.eulerAngles.z % 360:0}°").ToArray();
        if (moving.Length > 0) { Console.WriteLine("[motion] " + string.Join(", ", moving)); }
    }
}
