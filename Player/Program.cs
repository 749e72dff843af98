// The console player: does Unity's part for the game. It builds the scenes, runs frames at 60 a game
// second, turns typed commands into touches, clicks, drags, keys and application events, and prints
// the screen's texts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds multiplies by this, so "wait 0.5" runs 30 EngineHost.Frame calls.
    /// </summary>
    const int FramesPerSecond = 60;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // Options are read in pairs; a last flag with nothing after it is ignored.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs") EngineHost.PrefsPath = args[++i];
            else if (args[i] == "--screen")
            {
                var wh = args[++i].Split('x');
                EngineHost.SetScreen(int.Parse(wh[0]), int.Parse(wh[1]));
            }
        }
        // Unity loads the game's scripts before the first scene.
        System.Reflection.Assembly.Load("Assembly-CSharp");
        EngineHost.LoadScene("Loading");
        string line;
        // QuitRequested is checked before each read, so a quit raised by the game ends the loop
        // too; every way out reaches ApplicationQuit.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // Splits into at most three parts, so "type Name hello world" keeps "hello world" as
            // one text.
            var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts[0] == "quit") break;
            // Only format, argument and index errors are reported before the loop goes on; a bare
            // "wait" fails at c[1] and lands here.
            try { Command(parts); }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine($"? {line}: {e.Message}");
            }
        }
        EngineHost.ApplicationQuit();
        return 0;
    }

    static void Command(string[] c)
    {
        switch (c[0])
        {
            case "wait": Run(Seconds(c[1])); break;
            case "click":
                {
                    var go = Find(c[1]);
                    if (go == null) return;
                    var data = Pointer(go);
                    // Down, up and click share one event data at the object's position. The single
                    // frame afterwards lets the handlers' effects show.
                    EngineHost.Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
                    EngineHost.Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
                    EngineHost.Execute<IPointerClickHandler>(go, h => h.OnPointerClick(data));
                    Run(1);
                    break;
                }
            case "drag":
                {
                    var target = c.Length > 2 ? c[2] : throw new ArgumentException("drag FROM TO");
                    var from = Find(c[1]);
                    if (from == null) return;
                    var data = Pointer(from);
                    EngineHost.Execute<IPointerDownHandler>(from, h => h.OnPointerDown(data));
                    EngineHost.Execute<IBeginDragHandler>(from, h => h.OnBeginDrag(data));
                    // The drop target may only show once the drag has begun (the recycle area).
                    var to = Find(target);
                    // If no target is found, the position stays on the source, so the drag ends
                    // where it began.
                    if (to != null) data.position = to.transform.position;
                    // All events go to the source object; the target takes part only through
                    // data.position.
                    EngineHost.Execute<IDragHandler>(from, h => h.OnDrag(data));
                    EngineHost.Execute<IPointerUpHandler>(from, h => h.OnPointerUp(data));
                    EngineHost.Execute<IEndDragHandler>(from, h => h.OnEndDrag(data));
                    Run(1);
                    break;
                }
            case "touch":
                {
                    var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
                    // Began is set, then frames minus one frames run, then Ended with one more
                    // frame. "touch 0.5" gives 29 and 1; "touch 0" still gives 1 and 1.
                    int frames = Math.Max(2, Seconds(c[1]));
                    Input.SetTouch(centre, TouchPhase.Began);
                    Run(frames - 1);
                    Input.SetTouch(centre, TouchPhase.Ended);
                    Run(1);
                    break;
                }
            case "type":
                {
                    var go = Find(c[1]);
                    var input = go?.GetComponent<InputField>();
                    if (go == null) return;
                    if (input == null) { Console.WriteLine($"? {c[1]} is no input field"); return; }
                    input.text = c.Length > 2 ? c[2] : "";
                    // Setting text does not fire onEndEdit in Unity, so it is invoked here by
                    // hand.
                    input.onEndEdit.Invoke(input.text);
                    Run(1);
                    break;
                }
            case "key":
                // The key name ignores case, so "key escape" gives KeyCode.Escape; an unknown name
                // throws ArgumentException.
                Input.PressKey(Enum.Parse<KeyCode>(c[1], true));
                Run(1);
                break;
            case "pause": EngineHost.ApplicationPause(true); break;
            case "resume": EngineHost.ApplicationPause(false); Run(1); break;
            case "show": Show(); break;
            default: Console.WriteLine($"? unknown command {c[0]}"); break;
        }
    }

    /// <summary>
    /// InvariantCulture accepts "0.5" in any locale. The result is rounded to whole frames, so 0.01
    /// gives 1 frame and 1.5 gives 90.
    /// </summary>
    static int Seconds(string s) => (int)Math.Round(double.Parse(s, System.Globalization.CultureInfo.InvariantCulture) * FramesPerSecond);

    static void Run(int frames)
    {
        for (int i = 0; i < frames && !EngineHost.QuitRequested; i++) EngineHost.Frame();
    }

    static PointerEventData Pointer(GameObject go) => new PointerEventData(EventSystem.current) { position = go.transform.position };

    /// <summary>
    /// Instantiated prefabs match by prefab name: "A/Popup(Clone)/Btn" becomes "A/Popup/Btn".
    /// </summary>
    static string Plain(string path) => path.Replace("(Clone)", "");

    /// <summary>The newest active object whose name, or the end of whose path, is name.</summary>
    static GameObject Find(string name)
    {
        // Only active objects whose whole path, or trailing part after a slash, equals the name
        // are considered. Among several matches the highest CreationOrder wins, so a popup stacked
        // on top is the one found.
        var go = EngineHost.Hierarchy().Where(g => g.activeInHierarchy)
            .Where(g => { var p = Plain(EngineHost.PathOf(g)); return p == name || p.EndsWith("/" + name); })
            .OrderByDescending(EngineHost.CreationOrder).FirstOrDefault();
        if (go == null) Console.WriteLine($"? no object {name}");
        return go;
    }

    static void Show()
    {
        Console.WriteLine("== screen ==");
        foreach (var go in EngineHost.Hierarchy().Where(g => g.activeInHierarchy))
        {
            var text = go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
            if (text != null) Console.WriteLine($"{Plain(EngineHost.PathOf(go))}: {text}");
            foreach (var audio in go.GetComponents<AudioSource>())
                if (audio.isPlaying && audio.loop) Console.WriteLine($"music: {audio.clip.name}");
        }
        Console.WriteLine("== end ==");
    }
}
