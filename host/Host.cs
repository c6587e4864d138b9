// The start: it does the engine's part on a console. It builds each scene in code, runs frames
// and hands typed taps and clicks to the game's scripts, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game's scripts from console text in place of an engine loop. Start hands Build to the
/// engine as the scene builder and asks for the splash scene, then Main prints a report and answers
/// each input line with another. Every command runs frames of a fixed 0.02 seconds: wait runs as
/// many frames as its time covers, while tap and click first act on an object found by name and
/// then run one frame. Build lays out each scene in code from small helpers: the splash, the entry
/// menus, or one shared level for every other scene name. State reads the live objects, the playing
/// sounds and the saved values back as text.
/// </summary>
public static class Host
{
    /// <summary>
    /// Length of every frame in seconds; wait turns its time into a count of these.
    /// </summary>
    const float Step = 0.02f;

    public static void Main()
    {
        Start();
        Console.WriteLine(State());
        string line;
        // The loop ends at the end of input or once a script calls Application.Quit, which sets
        // hasQuit.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line));
        }
    }

    /// <summary>
    /// Loads the first scene, as the engine does when the game starts.
    /// </summary>
    public static void Start()
    {
        // The builder is handed over before any frame runs. LoadScene only records the name, and a
        // requested scene loads at a frame's end, so the zero-length frame is where the splash
        // scene is built.
        Engine.buildScene = Build;
        SceneManager.LoadScene("splash");
        Engine.Frame(0);
    }

    /// <summary>
    /// Runs one typed command and tells what then shows, or why nothing changed.
    /// </summary>
    public static string Command(string line)
    {
        // The line is split at most once. The first word is the command, and the rest, spaces and
        // slashes included, is the argument; an empty line ends up as an unknown command.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        // A wait whose time doesn't parse falls through and is reported as unknown.
        if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Time becomes whole frames: wait 1 runs 50 frames of 0.02, and wait 0.1 runs 5; a
            // zero or negative time runs none and only reports.
            for (int frame = (int)Math.Round(seconds / Step); frame > 0; frame--)
            {
                Engine.Frame(Step);
            }
            return State();
        }
        if (words[0] != "tap" && words[0] != "click")
        {
            return "unknown command: " + line;
        }
        Transform target = Find(argument);
        if (target == null)
        {
            return "no object named " + argument;
        }
        if (words[0] == "tap")
        {
            // The mouse is lifted over the object; the controller's raycast finds what is there.
            Input.mousePosition = new Vector3(target.position.x, target.position.z, 0);
            // Read through GetMouseButtonUp(0) during the frame run below; the camera maps screen
            // (x, y) to world (x, z), so the ray starts straight above the target.
            Input.mouseButtonUp = true;
        }
        else
        {
            Button button = target.GetComponent<Button>();
            // Hidden or non-interactable buttons are refused rather than called, so a click can
            // only do what a visible, enabled button would.
            if (button == null || !target.gameObject.activeInHierarchy || !button.interactable)
            {
                return argument + " can't be clicked now";
            }
            // Selection is set before the call so the handler can read from EventSystem.current
            // which object was clicked; every level button shares the menuButton method.
            EventSystem.current.SetSelectedGameObject(target.gameObject);
            button.onClick();
        }
        // Both tap and click take effect in a single frame of Step.
        Engine.Frame(Step);
        return State();
    }

    /// <summary>
    /// Finds an object by name, or by parent/name where a name repeats; an active one first.
    /// </summary>
    static Transform Find(string path)
    {
        // Only the last name and the one before it are checked, so pauseMenu/gameMenuRetry picks
        // one of the two retry buttons. Inactive objects are searched too, but the sort puts
        // active ones first; with no match the result is null.
        string[] names = path.Split('/');
        return Object.FindObjectsOfType<Transform>(true)
            .Where(t => t.name == names[^1] && (names.Length == 1 || t.parent != null && t.parent.name == names[^2]))
            .OrderByDescending(t => t.gameObject.activeInHierarchy).FirstOrDefault();
    }

    /// <summary>
    /// Built from the objects that exist now, so it shows the state after the frame just run.
    /// </summary>
    static string State()
    {
        string state = "scene " + SceneManager.GetActiveScene().name;
        GameObject menu = GameObject.Find("mainMenu");
        if (menu != null)
        {
            // Lists only mainMenu's direct children that are switched on, that is, the menu panels
            // and pages in view.
            state += "\n  shows: " + string.Join(" ", menu.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
            // Level buttons are the ones with numeric names, and only interactable ones count as
            // open.
            state += "\n  open level buttons: " + string.Join(" ", Object.FindObjectsOfType<Button>().Where(b => int.TryParse(b.name, out _) && b.interactable).Select(b => b.name));
        }
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            // Each Text counts as a level number; in these scenes the only Text is levelNumber.
            state += "\n  level number: " + text.text;
        }
        if (GameObject.Find("guide") != null)
        {
            state += "\n  guide shown";
        }
        foreach (rhombusTrigger piece in Object.FindObjectsOfType<rhombusTrigger>())
        {
            Transform trail = piece.transform.Find("rhombTrail");
            // Markers come from the coordinates object under the piece's root path; the finish
            // shows up once its renderer is enabled.
            string[] markers = piece.transform.root.Find("coordinates").GetComponentsInChildren<Renderer>().Where(r => r.enabled).Select(r => r.name).ToArray();
            state += "\n  " + piece.transform.root.name + "/" + piece.name + ": tag " + piece.tag + " at " + piece.transform.position
                + (trail != null ? ", trail" : "") + ", markers shown: " + string.Join(" ", markers);
        }
        // Every other collider, which in a level means the obstacle and the stopper, is listed
        // with its height so that raising and lowering can be followed.
        foreach (Collider other in Object.FindObjectsOfType<Collider>().Where(c => c.GetComponent<rhombusTrigger>() == null))
        {
            state += "\n  " + other.tag + " " + other.transform.root.name + "/" + other.name + " at height " + other.transform.position.y.ToString("F2", CultureInfo.InvariantCulture);
        }
        state += "\n  sounds: " + string.Join(" ", Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.name + ":" + a.clip.name));
        state += "\n  saved: " + string.Join(" ", PlayerPrefs.saved.Where(p => !p.Key.EndsWith("status")).Select(p => p.Key + "=" + p.Value));
        // A key ending in status with value 1 counts as unlocked. [5..^6] drops five leading
        // characters and the six of status, leaving the number, and int.Parse sorts numerically,
        // so 9 comes before 10.
        return state + "\n  levels unlocked: " + string.Join(" ", PlayerPrefs.saved.Where(p => p.Key.EndsWith("status") && p.Value == 1).Select(p => p.Key[5..^6]).OrderBy(int.Parse));
    }

    static void Build(string scene)
    {
        // Any name other than splash and entry builds the shared level.
        if (scene == "splash")
        {
            new GameObject("splash").AddComponent<loading>();
        }
        else if (scene == "entry")
        {
            BuildEntry();
        }
        else
        {
            BuildLevel();
        }
    }

    /// <summary>
    /// The menus, music and level pages, under the object that holds mainMenu.
    /// </summary>
    static void BuildEntry()
    {
        GameObject holder = new GameObject("mainMenu");
        mainMenu menu = holder.AddComponent<mainMenu>();
        menu.music1 = Sound(holder, "music1", 6);
        menu.music2 = Sound(holder, "music2", 8);
        menu.menuButtonSound = new AudioClip("menuButton", 0.2f);
        Buttons(Child(holder, "mainCanvas"), menu, "next", "back", "resetGame", "hackGame", "quitGame");
        Buttons(Child(holder, "gameMenu"), menu, "gameMenuClose");
        // Buttons returns the panel, so the pause and game-over menus start switched off, while
        // mainCanvas and gameMenu stay on.
        Buttons(Child(holder, "pauseMenu"), menu, "pauseMenuClose", "gameMenuRetry", "returnToMainMenu").SetActive(false);
        Buttons(Child(holder, "gameOverMenu"), menu, "gameMenuRetry", "returnToMainMenu").SetActive(false);
        for (int page = 1; page <= 5; page++)
        {
            GameObject pageObject = Child(holder, "menu" + page);
            pageObject.SetActive(false);
            // Page p holds levels 8p-7 to 8p, so page 2 holds 9 to 16 and the five pages cover 1
            // to 40.
            for (int level = page * 8 - 7; level <= page * 8; level++)
            {
                GameObject levelButton = Child(pageObject, level.ToString());
                Bind(levelButton, menu, "menuButton");
                // Level 1 gets no levelStatus component; every higher level does.
                if (level > 1)
                {
                    levelButton.AddComponent<levelStatus>();
                }
            }
        }
    }

    /// <summary>
    /// One small level serves every number. Right order: the sfenks pair, rhomb (it lowers the
    /// obstacle and crushes it), obelisk, obelisk again after the stopper, pyramid. Rhomb first
    /// runs into the raised obstacle; pyramid before obelisk runs into it.
    /// </summary>
    static void BuildLevel()
    {
        // The tag is what Camera.main looks for; the camera's height of 20 is where tap rays
        // start.
        GameObject camera = new GameObject("camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(6, 20, 0);
        Sound(new GameObject("stoneGrind"), "stoneGrind", 1);
        Sound(new GameObject("tuk"), "tuk", 0.3f);
        GameObject levelNumber = new GameObject("levelNumber");
        levelNumber.AddComponent<Text>();
        levelNumber.AddComponent<levelNumberCanvas>();
        GameObject guide = new GameObject("guide");
        Bind(guide, guide.AddComponent<gameGuide>(), "touchGuide");
        GameObject holder = new GameObject("controller");
        controller control = holder.AddComponent<controller>();
        control.rhombTrail = Child(holder, "rhombTrail");
        // State reports a trail when an object of this name sits under a piece.
        control.rhombTrail.tag = "rhombTrail";
        control.paths = new[]
        {
            Path("path1", "rhomb", "static", 0, 0, 0, 5, 0, 10),
            Path("path2", "sfenksRhomb", "staticSfenks", 3, 0, 3, 5, 3, 10),
            Path("path3", "sfenksRhomb", "staticSfenks", 6, 0, 6, 5, 6, 10),
            Path("path4", "obeliskRhomb", "staticObelisk", 9, 0, 9, 5, 9, 10),
            Path("path5", "pyramidRhomb", "staticPyramid", 12, 0, 9, 0, 9, -4),
        };
        // The obstacle sits on path1's first waypoint at (0, 5), right in rhomb's way.
        Blocker(control.paths[0], "obstacle", 0, 5).AddComponent<obstacle>();
        // The stopper lies halfway between path4's point (9, 5) and its finish (9, 10).
        Blocker(control.paths[3], "stopper", 9, 7.5f);
    }

    /// <summary>
    /// A root path: its piece at the first x, z pair, and under "coordinates" a waypoint for each
    /// other pair, the last one the finish, hidden until reached.
    /// </summary>
    static GameObject Path(string name, string piece, string tag, params float[] xz)
    {
        GameObject path = new GameObject(name);
        GameObject coordinates = Child(path, "coordinates");
        // Pairs after the first become waypoints: with six values, i = 2 gives point1 at (xz[2],
        // xz[3]), and i = 4 gives the finish.
        for (int i = 2; i < xz.Length; i += 2)
        {
            bool finish = i == xz.Length - 2;
            GameObject point = Child(coordinates, finish ? "finish" : "point" + i / 2, xz[i], xz[i + 1]);
            point.AddComponent<Renderer>().enabled = !finish;
            // Waypoints other than the finish keep their default tag.
            point.tag = finish ? "finishPoint" : point.tag;
        }
        // The piece is made after its waypoints, at ground height, and gets a collider so the
        // raycast for taps can find it.
        GameObject rhomb = Child(path, piece, xz[0], xz[1]);
        rhomb.tag = tag;
        rhomb.AddComponent<Collider>();
        rhomb.AddComponent<rhombusTrigger>();
        return path;
    }

    static GameObject Blocker(GameObject path, string tag, float x, float z)
    {
        // Only the obstacle starts raised, to 0.1; the stopper sits at ground level.
        GameObject blocker = Child(path, tag, x, z, tag == "obstacle" ? 0.1f : 0);
        blocker.tag = tag;
        blocker.AddComponent<Collider>();
        return blocker;
    }

    static GameObject Child(GameObject parent, string name, float x = 0, float z = 0, float y = 0)
    {
        GameObject child = new GameObject(name);
        // The parent is set first; position is in world terms, and the arguments come as x, z,
        // then y.
        child.transform.parent = parent.transform;
        child.transform.position = new Vector3(x, y, z);
        return child;
    }

    static AudioSource Sound(GameObject holder, string clip, float length)
    {
        // The source isn't started here; its clip's length is what Advance uses to stop a play
        // that doesn't loop.
        AudioSource source = holder.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        return source;
    }

    /// <summary>
    /// A button under parent for each method, named after it, that calls it on target.
    /// </summary>
    static GameObject Buttons(GameObject parent, object target, params string[] methods)
    {
        foreach (string method in methods)
        {
            Bind(Child(parent, method), target, method);
        }
        return parent;
    }

    static void Bind(GameObject holder, object target, string method)
    {
        // The method is looked up by name on the target's type and must fit Action, taking nothing
        // and returning void, or CreateDelegate throws ArgumentException.
        holder.AddComponent<Button>().onClick = (Action)Delegate.CreateDelegate(typeof(Action), target, method);
    }
}
