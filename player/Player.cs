// Stand-in for the Unity player: it builds each scene's objects in C# (Scenes), runs frames and
// turns typed commands, one a line, into the input a person would give; `show` and `objects` print
// what the screen would show. It starts at homePage.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// The same writer is handed to Engine.Out, so engine messages and command echoes appear
    /// interleaved in one stream.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// Starts at the screen centre. Click presses at this point, while Tap and Drag move it, so a
    /// later click happens where the last tap or drag ended.
    /// </summary>
    Vector3 mouse = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

    public static void Main()
    {
        Player player = new Player(Console.Out);
        player.Run(Console.In);
    }

    /// <summary>
    /// Register must run before Load so that "homePage" can be found in Engine.Scenes.
    /// </summary>
    public Player(TextWriter output)
    {
        this.output = output;
        Engine.Out = output;
        Scenes.Register();
        Engine.Reset();
        Load("homePage");
    }

    void Load(string scene)
    {
        // The load is only requested here; LoadPendingScene builds it. A frame runs only when
        // LoadCount actually changed, so the new scene's first update is visible before the next
        // command.
        Application.LoadLevel(scene);
        int loads = Engine.LoadCount;
        Engine.LoadPendingScene();
        if (Engine.LoadCount != loads) Frame();
    }

    /// <summary>Runs commands until the input ends, quit or the game quits; PlayerPrefs are saved, as on quit.</summary>
    public void Run(TextReader input)
    {
        string line;
        // QuitRequested is checked before reading, so a quit raised during a frame stops the loop
        // without consuming another input line.
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null && Execute(line)) { }
        // Reached on every way out of the loop: end of input, quit, or the game quitting.
        PlayerPrefs.Save();
    }

    /// <summary>Echoes and carries out one command; false for quit.</summary>
    public bool Execute(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are skipped without being echoed.
        if (line.Length == 0 || line.StartsWith("#")) return true;
        output.WriteLine("> " + line);
        // Empty entries are dropped, so repeated spaces between arguments do no harm; words[0]
        // always exists because the trimmed line is not empty.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "quit": return false;
                case "load": Load(words[1]); break;
                case "frames":
                    // The bound is parsed on every iteration, and the loop stops early once the
                    // game requests quitting.
                    for (int i = 0; i < int.Parse(words[1]) && !Engine.QuitRequested; i++) Frame();
                    break;
                case "click": Click(words[1]); break;
                case "tap": Tap(Number(words[1]), Number(words[2])); break;
                case "drag": Drag(new Vector3(Number(words[1]), Number(words[2]), 0), new Vector3(Number(words[3]), Number(words[4]), 0)); break;
                case "pinch": Pinch(Number(words[1])); break;
                case "key":
                    // The key name is case-insensitive, so "key escape" gives KeyCode.Escape; the
                    // frame lets scripts see the press before Frame clears the input.
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Frame();
                    break;
                case "call": Call(words); break;
                // The prefab path is every word between the command and the last two. "spawn
                // Enemies/Wolf 1.5 -2" gives path "Enemies/Wolf", x 1.5 and y -2, and Take(4 - 3)
                // keeps one word.
                case "spawn": Spawn(string.Join(" ", words.Skip(1).Take(words.Length - 3)), Number(words[^2]), Number(words[^1])); break;
                case "add": Add(words[1], words[2]); break;
                case "gui":
                    // "gui grid 2 3" picks a grid cell. Otherwise the rest of the original line
                    // after "gui" is passed as the label, so spaces inside it are kept.
                    if (words[1] == "grid" && words.Length == 4) GUIState.PickGrid(int.Parse(words[2]), int.Parse(words[3]));
                    else GUIState.Press(line.Substring(4).Trim());
                    break;
                case "type":
                    // At most three parts, so the text keeps its spaces: "type 0 hello world"
                    // gives field 0 and "hello world", and a missing text becomes "".
                    string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                    GUIState.Type(int.Parse(parts[1]), parts.Length > 2 ? parts[2] : "");
                    break;
                case "show": Show(); break;
                case "objects": Objects(); break;
                default: output.WriteLine("unknown command " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            output.WriteLine("bad command: " + line);
        }
        return true;
    }

    /// <summary>
    /// Invariant culture, so "1.5" parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>A frame; when it loads a scene, the new scene's first frame runs too, so the screen shows what a person would first see.</summary>
    void Frame(Action beforeUpdate = null)
    {
        // If this frame loaded a scene, Frame calls itself for the new scene's first frame, and it
        // keeps doing so while each frame loads yet another scene. Input is cleared after every
        // frame, so a press lasts exactly one frame.
        int loads = Engine.LoadCount;
        Engine.RunFrame(beforeUpdate);
        Engine.ClearInput();
        if (Engine.LoadCount != loads) Frame();
    }

    /// <summary>Down on the button for a frame, then up: its onClick runs on release.</summary>
    void Click(string name)
    {
        // Takes the first active object with that name that has a Button; when several match,
        // Engine.ActiveObjects order decides which one.
        GameObject target = Engine.ActiveObjects.FirstOrDefault(o => o.name == name && o.GetComponent<Button>() != null);
        if (target == null)
        {
            output.WriteLine("no active button " + name);
            return;
        }
        Button button = target.GetComponent<Button>();
        // Uses the same 0.01 cutoff as Show, so a button that Show leaves out cannot be clicked
        // either.
        if (Scale(target) < 0.01f)
        {
            output.WriteLine("button " + name + " is out of sight");
            return;
        }
        if (!button.interactable)
        {
            output.WriteLine("button " + name + " is not interactable");
            return;
        }
        // Selection is set before the press frame.
        EventSystem.current.SetSelectedGameObject(target);
        Engine.SetMouse(mouse, true, true, false, true);
        Frame();
        Engine.SetMouse(mouse, false, false, true, true);
        // The handler runs inside the release frame, before its update. It runs only if the button
        // is still active and interactable, since the press frame may have hidden or disabled it.
        Frame(() =>
        {
            if (target.activeInHierarchy && button.interactable) button.onClick.Invoke();
        });
    }

    void Tap(float x, float y)
    {
        // Tap coordinates are world positions, converted to screen pixels through the main camera
        // and kept in mouse for later clicks.
        Camera camera = Camera.main;
        if (camera == null)
        {
            output.WriteLine("no main camera");
            return;
        }
        mouse = camera.WorldToScreenPoint(new Vector3(x, y, 0));
        Engine.SetMouse(mouse, true, true, false, false);
        Frame();
        Engine.SetMouse(mouse, false, false, true, false);
        Frame();
    }

    /// <summary>Down at one screen point, held over four frames as it moves to the other, then up.</summary>
    void Drag(Vector3 from, Vector3 to)
    {
        Engine.SetMouse(from, true, true, false, false);
        Frame();
        // Four equal steps: from (0,0) to (100,0) the pointer passes 25, 50, 75 and 100. The last
        // step is already at the target, and the release follows there.
        for (int step = 1; step <= 4; step++)
        {
            Engine.SetMouse(from + (to - from) * (step / 4f), false, true, false, false);
            Frame();
        }
        mouse = to;
        Engine.SetMouse(to, false, false, true, false);
        Frame();
    }

    /// <summary>Two touches about the screen centre whose distance grows by distance pixels in one frame.</summary>
    void Pinch(float distance)
    {
        Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // The smaller of the old and new distances is always 200. For distance 50 the touches go
        // from 200 to 250 apart, each moving outward by 25. For -50 they go from 250 to 200 apart,
        // each moving inward by 25.
        float apart = 200 + Math.Max(0, -distance) + distance;
        Engine.SetTouches(new[]
        {
            new Touch { fingerId = 0, position = centre - new Vector2(apart / 2, 0), deltaPosition = new Vector2(-distance / 2, 0) },
            new Touch { fingerId = 1, position = centre + new Vector2(apart / 2, 0), deltaPosition = new Vector2(distance / 2, 0) }
        });
        Frame();
    }

    void Call(string[] words)
    {
        // GameObject.Find only finds active objects, so an inactive target is reported as missing.
        GameObject target = GameObject.Find(words[1]);
        if (target == null)
        {
            output.WriteLine("no active object " + words[1]);
            return;
        }
        object argument = null;
        // The optional argument is tried as an int, then a float, then kept as a string: "2"
        // passes 2, "0.5" passes 0.5f, and words after it are ignored.
        if (words.Length > 3)
        {
            if (int.TryParse(words[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out int whole)) argument = whole;
            else if (float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) argument = number;
            else argument = words[3];
        }
        target.SendMessage(words[2], argument);
    }

    void Spawn(string prefabPath, float x, float y)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabPath);
        if (prefab == null)
        {
            output.WriteLine("no prefab " + prefabPath);
            return;
        }
        GameObject spawned = UnityEngine.Object.Instantiate(prefab);
        // The prefab's own z is kept, so only x and y come from the command.
        spawned.transform.position = new Vector3(x, y, prefab.transform.position.z);
    }

    void Add(string objectName, string className)
    {
        GameObject target = GameObject.Find(objectName);
        Type type = Engine.FindType(className);
        if (target == null || type == null)
        {
            // A missing object is reported before a missing class when both are absent.
            output.WriteLine(target == null ? "no active object " + objectName : "no class " + className);
            return;
        }
        target.AddComponent(type);
    }

    /// <summary>The scale of an object times its parents'; under 0.01 it is out of sight.</summary>
    static float Scale(GameObject o)
    {
        // Multiplies the smaller of |x| and |y| over the object and every parent. A parent at 0.5
        // and a child at 0.1 give 0.05, still shown; an x of 1 with a y of 0 gives 0, out of
        // sight.
        float scale = 1;
        for (Transform t = o.transform; t != null; t = t.parent) scale *= Math.Min(Math.Abs(t.localScale.x), Math.Abs(t.localScale.y));
        return scale;
    }

    /// <summary>
    /// Formats with at most two decimals and no trailing zeros: 0.333 prints "0.33" and 1 prints
    /// "1".
    /// </summary>
    static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    /// <summary>
    /// Each active text, image, slider and button (a name that repeats with its parent's before it),
    /// the OnGUI pass's lines, the main camera and the time scale.
    /// </summary>
    void Show()
    {
        output.WriteLine("--- " + Engine.CurrentScene + " ---");
        // Filtered once, so name clashes are counted only among the objects actually printed.
        GameObject[] shown = Engine.ActiveObjects.Where(o => Scale(o) >= 0.01f).ToArray();
        foreach (GameObject o in shown)
        {
            float scale = Scale(o);
            // A name that appears more than once gets its parent's name in front, for example
            // "PausePanel/Home". Root objects are never prefixed.
            string name = o.transform.parent != null && shown.Count(other => other.name == o.name) > 1 ? o.transform.parent.gameObject.name + "/" + o.name : o.name;
            // The scale note is left out when the rounded scale reads "1", so 0.999 also prints
            // without it.
            string scaled = Number(scale) == "1" ? "" : " (scale " + Number(scale) + ")";
            Text text = o.GetComponent<Text>();
            Button button = o.GetComponent<Button>();
            Image image = o.GetComponent<Image>();
            Slider slider = o.GetComponent<Slider>();
            if (text != null && text.enabled) output.WriteLine(name + ": " + text.text + scaled);
            // For a button, its own Image is not printed as a separate image line; text and slider
            // lines are still printed independently.
            if (button != null) output.WriteLine("[" + name + "]" + (button.interactable ? "" : " (not interactable)") + scaled);
            else if (image != null && image.enabled)
                output.WriteLine(name + ": image" + (image.color.Equals(new Color(1, 1, 1, 1)) ? "" : " color " + image.color)
                    + (image.fillAmount == 1 ? "" : " fill " + Number(image.fillAmount)) + scaled);
            if (slider != null) output.WriteLine(name + ": slider " + Number(slider.value) + scaled);
        }
        // Lines from the OnGUI pass come after all object lines.
        foreach (string line in GUIState.Lines) output.WriteLine(line);
        Camera camera = Camera.main;
        if (camera != null) output.WriteLine("camera: " + camera.transform.position + " size " + Number(camera.orthographicSize));
        output.WriteLine("time scale: " + Number(Time.timeScale));
    }

    /// <summary>The active objects that have a renderer, by their path, with their positions.</summary>
    void Objects()
    {
        int count = 0;
        foreach (GameObject o in Engine.ActiveObjects)
        {
            Renderer renderer = o.GetComponent<Renderer>();
            if (renderer == null) continue;
            string path = o.name;
            // The path is built from the object upward, so each parent's name is prepended, giving
            // root-first order.
            for (Transform t = o.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
            output.WriteLine(path + " " + o.transform.position + (renderer.enabled ? "" : " (hidden)"));
            count++;
        }
        // The count covers only objects with a Renderer, hidden ones included.
        output.WriteLine(count + " objects");
    }
}
