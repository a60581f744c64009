// The console start: builds the scene, plays its first frame, then runs one typed command a line
// and quits at the end of the input, saving PlayerPrefs as Unity does on quit.
using System;
using System.Linq;
using EasyMobile;
using UnityEngine;

public static class Host
{
    public const string Usage = "commands: tap NAME | touch top | touch bottom | touch both SECONDS | key K | wait SECONDS | alert N | screen";
    /// <summary>
    /// A finger centred across the screen at three quarters of its height; bottom is at one
    /// quarter.
    /// </summary>
    static readonly Vector2 top = new Vector2(Screen.width / 2f, Screen.height * 0.75f);
    static readonly Vector2 bottom = new Vector2(Screen.width / 2f, Screen.height * 0.25f);

    public static void Main()
    {
        Launch();
        // Console.ReadLine gives null at the end of the input, which ends the loop, so the save
        // runs only then.
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
        PlayerPrefs.Save();
    }

    public static gameManager Launch()
    {
        gameManager gm = Scene.Build();
        // This first frame runs Start on each enabled, active script of the new scene before any
        // command is read.
        Engine.Frame();
        return gm;
    }

    /// <summary>Runs the frames with this input held, then one more with it released.</summary>
    static void Frames(int count, Action<int> press)
    {
        // press(i) sets the input for frame i just before that frame runs, so each frame can hold
        // a different touch or button state.
        for (int i = 0; i < count; i++)
        {
            press(i);
            Engine.Frame();
            Input.Release();
        }
    }

    static Touch[] Fingers(TouchPhase phase, params Vector2[] at) => at.Select(p => new Touch { position = p, phase = phase }).ToArray();

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only touch joins its second word into the command: "touch both 1.5" gives command "touch
        // both" with arg "1.5", and "tap Play" gives "tap" with arg "Play".
        string command = words.Length > 0 ? words[0] + (words.Length > 1 && words[0] == "touch" ? " " + words[1] : "") : "";
        string arg = words.LastOrDefault();
        float seconds;
        if (command == "") return;
        if (command == "tap" && words.Length == 2)
        {
            // The first collider with exactly that name among live objects, so a button under an
            // inactive parent cannot be tapped.
            Collider button = UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().FirstOrDefault(c => c.name == arg);
            if (button == null)
            {
                Console.WriteLine("tap: no button " + arg + " on the screen");
                return;
            }
            Vector3 p = button.transform.position;
            // World units to pixels, with world 0, 0 at the screen centre: at 100 pixels a unit, x
            // = 2 lands 200 pixels right of the middle.
            Input.mousePosition = new Vector3(p.x * Screen.pixelsPerUnit + Screen.width / 2f, p.y * Screen.pixelsPerUnit + Screen.height / 2f);
            // The button is down in the first frame only; the second frame runs with it up.
            Frames(2, i => Input.mouseButtonDown = i == 0);
        }
        else if ((command == "touch top" || command == "touch bottom") && words.Length == 2)
            Frames(3, i => Input.touches = i < 2 ? Fingers(i == 0 ? TouchPhase.Began : TouchPhase.Ended, arg == "top" ? top : bottom) : new Touch[0]);
        else if (command == "touch both" && words.Length == 3 && float.TryParse(arg, out seconds))
        {
            // Sixty frames a second, and at least two so that Began and Ended fall on different
            // frames: 1.5 gives 90, and 0.01 gives 2.
            int held = Math.Max(2, (int)Math.Round(seconds * 60));
            // Both fingers: Began on the first frame, Ended on the last held one, Stationary in
            // between, then one more frame with no touches.
            Frames(held + 1, i => Input.touches = i < held ? Fingers(i == 0 ? TouchPhase.Began : i == held - 1 ? TouchPhase.Ended : TouchPhase.Stationary, top, bottom) : new Touch[0]);
        }
        else if (command == "key" && words.Length == 2 && Enum.TryParse(arg.ToUpper(), out KeyCode key))
            Frames(2, i => (i == 0 ? Input.keysHeld : Input.keysReleased).Add(key));
        else if (command == "wait" && words.Length == 2 && float.TryParse(arg, out seconds))
            Frames((int)Math.Round(seconds * 60), i => { });
        else if (command == "alert" && words.Length == 2 && int.TryParse(arg, out int index))
        {
            if (NativeUI.AlertPopup.current == null) Console.WriteLine("alert: none is open");
            else NativeUI.AlertPopup.current.Press(index);
        }
        else if (command == "screen" && words.Length == 1)
            PrintScreen();
        else
            Console.WriteLine(Usage);
    }

    static void PrintScreen()
    {
        Console.WriteLine("screen:");
        // Only live objects, active in the hierarchy, are listed: those with text show it on one
        // line, and other collider objects show their position.
        foreach (GameObject o in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject))
        {
            TextMesh text = o.GetComponent<TextMesh>();
            bool button = o.GetComponent<Collider>() != null;
            if (text != null || button)
                Console.WriteLine("  " + o.name + (text != null ? ": " + text.text.Replace("\n", " ") : " at " + o.transform.position) + (button ? " [collider]" : ""));
        }
        // Where(b => b) goes through the implicit bool, which drops a ball that is null or
        // destroyed.
        foreach (GameObject ball in new[] { gameManager.Instance.topBall, gameManager.Instance.bottomBall }.Where(b => b))
            Console.WriteLine("  " + ball.name + " at " + ball.transform.position + ", size " + ball.transform.localScale.x);
    }
}
