// The start: a console host that does the Unity editor's part. It builds the objects that each
// scene would hold, runs frames of 1/30 s and feeds the player's typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Boots once, then runs each line from standard input until input ends or a command returns
    /// false. An exception thrown by a command is printed, and the loop goes on with the next line.
    /// </summary>
    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Run(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("ERROR " + e);
            }
        }
    }

    /// <summary>A new player on the Garage scene.</summary>
    public static void Boot()
    {
        // Prefs are wiped and the time scale reset because both are static. A boot therefore
        // starts from a new player and unpaused, even after a race called GamePause(false).
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        // Every name in Levels is registered with the same Level builder, so the four level scenes
        // are built alike.
        EngineLoop.Register("Garage", Garage);
        EngineLoop.Register("Points", Points);
        foreach (string level in Levels)
        {
            EngineLoop.Register(level, Level);
        }
        SceneManager.LoadScene("Garage");
        EngineLoop.Frame();
        EngineLoop.Frame();
    }

    /// <summary>Runs one command; false on quit. A command that acts does so within the frame that it runs.</summary>
    public static bool Run(string line)
    {
        // Empty entries are removed, so "click  btnPlay" still gives a[1] = "btnPlay". A blank
        // line gives a.Length 0 and falls to the help text.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Numbers parse with the invariant culture, so "0.5" means one half on any machine. A
        // missing argument throws, and Main reports it.
        float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        // Commands that touch scene objects put their work in act. It is handed to the single
        // frame at the end of Run, so it happens inside that frame. Commands that return early run
        // no frame.
        Action act = null;
        switch (a.Length == 0 ? "" : a[0])
        {
            case "click":
                act = () =>
                {
                    // The optional count is 1-based and counts only active, interactable buttons
                    // of that name. "click btnColor3 2" skips the first match and presses the
                    // second.
                    Button button = All<Button>(false).Where(b => b.name == a[1] && b.interactable).Skip(a.Length > 2 ? int.Parse(a[2]) - 1 : 0).FirstOrDefault();
                    if (button == null)
                    {
                        Console.WriteLine("no button " + a[1]);
                        return;
                    }
                    button.onClick.Invoke();
                };
                break;
            case "wait":
                // The loop stops at i > 1 because the frame at the end of Run is the last one.
                // "wait 1" rounds to 30, runs 29 frames here plus 1 after, 30 in all. "wait 0"
                // runs just the final frame.
                for (int i = (int)Math.Round(F(1) * 30); i > 1; i--)
                {
                    EngineLoop.Frame();
                }
                break;
            case "show":
                Show();
                return true;
            case "tree":
                // With a name, matching roots are printed. If no root has that name, Named
                // searches every object, inactive ones too, and throws when none matches.
                foreach (GameObject root in EngineLoop.Roots.Where(r => a.Length == 1 || r.name == a[1]).ToList())
                {
                    Tree(root.transform, "");
                }
                if (a.Length > 1 && !EngineLoop.Roots.Any(r => r.name == a[1]))
                {
                    Tree(Named(a[1]).transform, "");
                }
                return true;
            case "pick":
                act = () => All<Dropdown>(false).First(d => d.name == a[1]).value = int.Parse(a[2]);
                break;
            case "slide":
                act = () => All<Slider>(false).First(s => s.name == a[1]).value = F(2);
                break;
            case "move":
                act = () => Named(a[1]).transform.position = new Vector3(F(2), F(3), F(4));
                break;
            case "mouse":
                // Only the position is set and no frame runs, so the next frame-running command
                // sees it.
                Input.mousePosition = new Vector3(F(1), F(2), 0);
                return true;
            case "down":
            case "up":
                // The button state is set first and then falls through to the frame below. A
                // button stays held until the matching "up".
                Input.SetMouseButton(int.Parse(a[1]), a[0] == "down");
                break;
            case "turn":
                Input.SetAxis("Mouse X", F(1));
                Input.SetAxis("Mouse Y", F(2));
                break;
            case "scroll":
                Input.SetAxis("Mouse ScrollWheel", F(1));
                break;
            case "key":
                // The key is parsed case-insensitively and held across a reused "wait S", which
                // already ends with its own frame. The method then returns, so the release runs no
                // extra frame.
                KeyCode key = Enum.Parse<KeyCode>(a[1], true);
                Input.SetKey(key, true);
                Run("wait " + a[2]);
                Input.SetKey(key, false);
                return true;
            case "make":
                Make(a[1], a.Length > 2 ? a[2] : null);
                break;
            case "load":
                SceneManager.LoadScene(a[1]);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: click NAME [N], wait S, show, tree [NAME], pick NAME N, slide NAME V, move NAME X Y Z, mouse X Y, down B, up B, turn DX DY, scroll V, key K S, make PATH [COMPONENT], load SCENE, quit");
                return true;
        }
        // Every command that did not return early ends here with one 1/30 s frame. For wait, down,
        // up, turn, scroll, make and load, act is null.
        EngineLoop.Frame(1 / 30f, act);
        return true;
    }

    /// <summary>
    /// Roots is copied with ToList before the walk. Components of type T are gathered root by root,
    /// in hierarchy order.
    /// </summary>
    static T[] All<T>(bool includeInactive) => EngineLoop.Roots.ToList().SelectMany(r => r.GetComponentsInChildren<T>(includeInactive)).ToArray();

    /// <summary>The first object of that name in the scene, inactive ones too.</summary>
    public static GameObject Named(string name) => All<Transform>(true).Select(t => t.gameObject).First(g => g.name == name);

    /// <summary>
    /// Each component matches at most one case, and all other component types are skipped. Only
    /// active objects are listed.
    /// </summary>
    static void Show()
    {
        foreach (Component c in All<Component>(false))
        {
            switch (c)
            {
                case Text t:
                    Console.WriteLine(t.name + " = " + t.text);
                    break;
                case Button b:
                    Console.WriteLine("[" + b.name + "]" + (b.interactable ? "" : " (not interactable)"));
                    break;
                case Dropdown d:
                    Console.WriteLine(d.name + " = " + d.options[d.value].text);
                    break;
                case Slider s:
                    Console.WriteLine(s.name + " = " + s.value);
                    break;
            }
        }
    }

    static void Tree(Transform t, string indent)
    {
        // Inactive marks only objects whose own flag is off, since activeSelf ignores parents.
        // Each level of depth adds two spaces of indent.
        Console.WriteLine(indent + t.name + " " + t.position + (t.gameObject.activeSelf ? "" : " (inactive)"));
        for (int i = 0; i < t.childCount; i++)
        {
            Tree(t.GetChild(i), indent + "  ");
        }
    }

    /// <summary>Creates the objects along a/b/c that are missing, and adds a component by class name to the last.</summary>
    static void Make(string path, string component)
    {
        Transform parent = null;
        foreach (string name in path.Split('/'))
        {
            // The first path segment is looked up among scene roots, and the later ones among the
            // direct children of the previous object. For "UI/Panel/txtX" with only UI present,
            // Panel and txtX are created.
            Transform t = parent == null ? EngineLoop.Roots.FirstOrDefault(r => r.name == name)?.transform : parent.FindChild(name);
            if (t == null)
            {
                t = new GameObject(name).transform;
                t.SetParent(parent, false);
            }
            parent = t;
        }
        if (component != null)
        {
            // The class name is looked up first in the assembly holding GameMgr. If absent,
            // "UnityEngine." + name is looked up in UnityEngine's assembly with throwOnError set,
            // so an unknown name throws.
            parent.gameObject.AddComponent(typeof(GameMgr).Assembly.GetType(component) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + component, true));
        }
    }
}
