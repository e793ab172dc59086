// The start: does Unity's part for the game's scripts. It registers the scenes, loads scene 0, runs
// frames and takes typed commands, one a line, printing after each what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps state across commands: the writer everything prints to, which Run swaps for each command,
/// and the last reported value of each on-screen component, which Report compares against so that
/// only changes are printed.
/// </summary>
public static class Host
{
    /// <summary>
    /// Every frame count here is seconds divided by this step, rounded.
    /// </summary>
    public const float Frame = 1f / 60f;
    /// <summary>
    /// Start clears this map, so the first report after a start prints every component that shows
    /// something.
    /// </summary>
    private static readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();
    /// <summary>
    /// Tests set this to their own writer before calling Start.
    /// </summary>
    public static TextWriter output = Console.Out;

    public static int Main(string[] args)
    {
        string prefs = "prefs.json";
        // A trailing "--prefs" with no value is ignored, and a later pair overrides an earlier
        // one.
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--prefs") prefs = args[i + 1];
        Start(prefs, new Dictionary<string, string> { { "art_1", "$0.99" }, { "art_2", "$4.99" }, { "art_3", "$9.99" }, { "art_4", "$19.99" }, { "art_5", "$2.99" } });
        output.WriteLine("commands: click <button> | tap <object> | drag <object> <x> <y>|<object> [seconds] | send <object> <method> [args]");
        output.WriteLine("          (drag moves the pointer there in the first half of the seconds and holds it for the rest)");
        output.WriteLine("          touch <x> <y> | release | key <KeyCode> | wait <seconds> | focus on|off | load <index|name> | quit");
        output.Write(Report());
        string line;
        // Reads until input ends or the game asks to quit, and skips blank lines without a report.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) output.Write(Run(line));
        Engine.Quit();
        return 0;
    }

    /// <summary>Starts the game as a phone does: scene 0 and its Starts, then focus, then the launch's first half second.</summary>
    public static void Start(string prefsFile, Dictionary<string, string> storePrices = null)
    {
        // Resetting the engine and the report memory first lets Start run again in the same
        // process without leftover objects or values.
        Engine.Reset();
        shown.Clear();
        AndroidJavaObject.output = output;
        // Prices and refusals from an earlier start are cleared before the new prices are copied
        // in.
        UnityEngine.Purchasing.UnityPurchasing.prices.Clear();
        UnityEngine.Purchasing.UnityPurchasing.refused.Clear();
        foreach (var p in storePrices ?? new Dictionary<string, string>()) UnityEngine.Purchasing.UnityPurchasing.prices[p.Key] = p.Value;
        // Prefs load before scene 0 does, so its Awakes and Starts read the saved values.
        PlayerPrefs.Load(prefsFile);
        Scenes.Register();
        Engine.LoadNow(Scenes.House);
        Engine.RunFrame(Frame);
        Engine.Focus(true);
        // 0.5 - 1/60 s is 29 frames, so with the frame before focus the launch runs 30.
        Frames(0.5f - Frame);
    }

    public static void Frames(float seconds)
    {
        // Rounds to the nearest frame and runs at least one: 0 s gives 1 frame, 0.01 s gives
        // round(0.6) = 1, and 1 s gives 60. A quit request stops it early.
        int n = Math.Max(1, (int)Math.Round(seconds / Frame));
        for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.RunFrame(Frame);
    }

    /// <summary>
    /// Unlike FindTappable, this does not check for colliders.
    /// </summary>
    public static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>The first active object of that name that a touch can reach (an enabled collider).</summary>
    public static GameObject FindTappable(string name) =>
        GameObject.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name && Tappable(g));

    /// <summary>
    /// Projects the world position to screen pixels. Without a main camera it returns the origin.
    /// </summary>
    private static Vector3 ScreenPoint(GameObject go)
    {
        var cam = Camera.main;
        return cam == null ? Vector3.zero : cam.WorldToScreenPoint(go.transform.position);
    }

    /// <summary>
    /// Only colliders on the object itself count, not those on its children.
    /// </summary>
    private static bool Tappable(GameObject go) =>
        go.GetComponents<Collider>().Any(c => c.enabled) || go.GetComponents<Collider2D>().Any(c => c.enabled);

    /// <summary>Puts the pointer down on the object, as a touch on its collider does.</summary>
    private static Vector3 PressOn(GameObject go)
    {
        // The pointer is placed and pressed before OnMouseDown, so a handler that reads Input sees
        // the touch point. The point is returned as the start of a drag.
        Vector3 p = ScreenPoint(go);
        Input.SetPointer(p.x, p.y);
        Input.Press();
        Engine.Send(go, "OnMouseDown");
        return p;
    }

    /// <summary>Lifts the pointer off the object and runs the frame that sees it.</summary>
    private static void Lift(GameObject go)
    {
        // Releasing before OnMouseUp and then running a frame lets Update see the button lifted.
        Input.Release();
        Engine.Send(go, "OnMouseUp");
        Frames(Frame);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same everywhere. Bad text throws a
    /// FormatException, which Run reports as a bad command.
    /// </summary>
    private static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command and returns what it printed.</summary>
    public static string Run(string line)
    {
        var w = new StringWriter();
        var saved = output;
        output = w;
        AndroidJavaObject.output = w;
        try
        {
            int loads = Engine.loads;
            // Empty entries are dropped, so "tap  dog" gives ["tap", "dog"]. A missing argument
            // throws an IndexOutOfRangeException, which is caught below.
            Execute(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            // A scene that loaded at the end of the last frame gets its first frame (its Starts).
            if (Engine.loads != loads) Frames(Frame);
            // Application.Quit from a button ends the game as the frame it was pressed in would.
            if (Engine.quitRequested) Engine.Quit();
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Missing arguments, unparsable numbers and unknown key names land here. Any other
            // exception is logged as a game error.
            w.WriteLine("bad command: " + line + " (" + e.Message + ")");
        }
        catch (Exception e) { Engine.LogException(e); }
        finally { output = saved; AndroidJavaObject.output = saved; }
        // The report follows the command's own messages in the same writer.
        w.Write(Report());
        return w.ToString();
    }

    private static void Execute(string[] a)
    {
        GameObject go;
        switch (a[0])
        {
            // Clicking invokes the listeners directly, with no pointer. It runs no frame when the
            // button is missing or disabled.
            case "click":
                go = Find(a[1]);
                var button = go?.GetComponent<Button>();
                if (button == null) { output.WriteLine("no active button named " + a[1]); return; }
                if (!button.interactable || !button.enabled) { output.WriteLine(a[1] + " is not interactable"); return; }
                button.onClick.Invoke();
                Frames(Frame);
                return;
            // A tap runs two frames, one with the pointer held and one after it lifts.
            case "tap":
                go = FindTappable(a[1]);
                if (go == null) { output.WriteLine("nothing to tap named " + a[1]); return; }
                PressOn(go);
                Frames(Frame);
                Lift(go);
                return;
            case "drag":
                go = FindTappable(a[1]);
                if (go == null) { output.WriteLine("nothing to drag named " + a[1]); return; }
                Vector3 from = PressOn(go), to;
                int next;
                // A number as the third argument means screen x and y, with seconds at index 4.
                // Otherwise the argument is an object name, with seconds at index 3. For example,
                // "drag ball 100 200 1" goes to (100, 200) over 1 s.
                if (float.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)) { to = new Vector3(x, Num(a[3]), 0); next = 4; }
                else
                {
                    // The target is looked up once the press has been handled (it may show a zone).
                    var target = Find(a[2]);
                    // With no target the pointer stays where it was pressed.
                    if (target == null) { output.WriteLine("no active object named " + a[2]); to = from; }
                    else to = ScreenPoint(target);
                    next = 3;
                }
                float seconds = a.Length > next ? Num(a[next]) : 0.5f;
                int n = Math.Max(1, (int)Math.Round(seconds / Frame));
                // With the default 0.5 s, n is 30 and moving is 15. Frames 1 to 15 move the
                // pointer. From frame 16 on, t exceeds 1, and Vector3.Lerp clamps it, so the
                // pointer holds at the target.
                int moving = Math.Max(1, n / 2);
                for (int i = 1; i <= n; i++)
                {
                    Vector3 q = Vector3.Lerp(from, to, (float)i / moving);
                    Input.SetPointer(q.x, q.y);
                    Engine.Send(go, "OnMouseDrag");
                    Engine.RunFrame(Frame);
                }
                Lift(go);
                return;
            case "send":
                go = Find(a[1]);
                if (go == null) { output.WriteLine("no active object named " + a[1]); return; }
                // With at most one argument, SendMessage passes that string, or null when there is
                // none. With more, every MonoBehaviour gets Engine.Call with all the arguments as
                // strings.
                if (a.Length <= 4) go.SendMessage(a[2], a.Length == 4 ? a[3] : null);
                else
                    foreach (var mb in go.GetComponents<MonoBehaviour>())
                        Engine.Call(mb, a[2], a.Skip(3).Cast<object>().ToArray());
                Frames(Frame);
                return;
            case "touch":
                // A touch sends no OnMouseDown, so only scripts that poll Input see it. It stays
                // down until "release".
                Input.SetPointer(Num(a[1]), Num(a[2]));
                Input.Press();
                Frames(Frame);
                return;
            case "release":
                Input.Release();
                Frames(Frame);
                return;
            case "key":
                // Key names ignore case, so "escape" works. The key is held for exactly one frame.
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
                Input.PressKey(key);
                Frames(Frame);
                Input.ReleaseKey(key);
                return;
            case "wait":
                Frames(Num(a[1]));
                return;
            case "focus":
                // Any word other than "on" removes focus.
                Engine.Focus(a[1] == "on");
                Frames(Frame);
                return;
            case "quit":
                Engine.Quit();
                return;
            case "load":
                // A number is taken as a build index, and anything else as a scene name. Run adds
                // the new scene's first frame once the load counter changes.
                if (int.TryParse(a[1], out int index)) UnityEngine.SceneManagement.SceneManager.LoadScene(index);
                else UnityEngine.SceneManagement.SceneManager.LoadScene(a[1]);
                Frames(Frame);
                return;
            default:
                // Unknown commands print this message and run no frames.
                output.WriteLine("unknown command: " + a[0]);
                return;
        }
    }

    /// <summary>
    /// The scene, the coins and what changed on screen since the last report: each active text, each
    /// animator's state, each sound started, each renderer's colour or texture, the main camera's position.
    /// </summary>
    public static string Report()
    {
        var w = new StringWriter();
        // When no coins are saved yet, the count defaults to 50.
        w.WriteLine("scene: " + Engine.sceneName + " | coins: " + PlayerPrefs.GetInt("coins", 50));
        // Texts, animators and renderers are filtered by enabled, but TextMesh is not. An animator
        // with no state reports "".
        var shownNow = GameObject.FindObjectsOfType(typeof(Text)).Cast<Text>().Where(t => t.enabled).Select(t => ((Component)t, t.text))
            .Concat(GameObject.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>().Select(t => ((Component)t, t.text)))
            .Concat(GameObject.FindObjectsOfType(typeof(Animator)).Cast<Animator>().Where(a => a.enabled).Select(a => ((Component)a, a.stateName == null ? "" : "animation " + a.stateName)))
            .Concat(GameObject.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>().Where(r => r.enabled).Select(r => ((Component)r, Look(r.material))));
        var cam = Camera.main;
        // The camera's entry comes after all the others.
        if (cam != null) shownNow = shownNow.Append((cam, "position " + cam.transform.position));
        foreach (var (c, text) in shownNow)
        {
            // The value of old is null for a component seen for the first time.
            if (shown.TryGetValue(c, out var old) && old == text) continue;
            shown[c] = text;
            // A first sighting prints only if it shows something, meaning it is not empty and not
            // the plain white that Look(null) gives. After that, any change prints, even a change
            // to empty. For example, an untextured white renderer is stored silently, and turning
            // red later prints its colour.
            if (old != null || (text != "" && text != Look(null))) w.WriteLine("  " + c.name + ": " + text);
        }
        // Distinct prints a source and clip started twice in one command only once. Clearing the
        // list afterwards keeps each sound to a single report.
        foreach (var (source, clip) in AudioSource.started.Where(s => s.clip != null).Distinct()) w.WriteLine("  " + source.name + ": sound " + clip.name);
        AudioSource.started.Clear();
        return w.ToString();
    }

    /// <summary>A material's colour, or its texture named with its folder (eye textures are all right or left).</summary>
    private static string Look(Material m)
    {
        // Without a material the colour reported is white.
        if (m == null || m.mainTexture == null) return "colour " + (m?.color ?? Color.white);
        string path = Resources.PathOf(m.mainTexture);
        // For a texture at path "a/b/c", the name becomes "b/" plus the texture's own name.
        string name = path == null ? m.mainTexture.name : Path.GetFileName(Path.GetDirectoryName(path)) + "/" + m.mainTexture.name;
        // A colour prefix appears only when the tint is not white.
        return (m.color == Color.white ? "" : "colour " + m.color + ", ") + "texture " + name;
    }
}
