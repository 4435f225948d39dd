/*
 * Keeps the player and color data for the whole run, lets the engine build each scene through
 * Scenes, and turns each typed line into key input, trigger messages or button clicks, followed by
 * one engine frame. Run splits a line into a command and its argument, finds objects through
 * Resolve, and refuses clicks on buttons that Covered reports as lying under another image. Show
 * prints object trees. Show, unknown commands and rejected arguments print text and run no frame.
 * The constructor loads MainMenu and runs its first frame before Run is ever called.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: holds the data that lives for the whole run, builds the scenes the
/// scripts ask for and runs frames on typed commands.
/// </summary>
public class Host
{
    /// <summary>
    /// These are the only names load accepts, and the engine's scene order; Scenes.Build treats any
    /// name other than MainMenu and the two TransitionTesting scenes as a level.
    /// </summary>
    public static readonly string[] BuildOrder =
        { "MainMenu", "Tutorial", "Ladders", "Springs", "Caves", "Chasm", "TransitionTesting1", "TransitionTesting2" };

    /// <summary>
    /// Created once per Host and passed to every scene Scenes builds, so all scenes read and write
    /// the same two objects.
    /// </summary>
    public readonly PlayerData playerData = ScriptableObject.CreateInstance<PlayerData>();
    public readonly ColorData colorData = ScriptableObject.CreateInstance<ColorData>();

    public Host()
    {
        // Six colors, reached by the player interaction through colorData.
        colorData.colors = new System.Collections.Generic.List<Color>
        {
            new Color(0.55f, 0.8f, 0.95f), new Color(0.95f, 0.8f, 0.55f), new Color(0.6f, 0.9f, 0.6f),
            new Color(0.4f, 0.4f, 0.5f), new Color(0.3f, 0.2f, 0.35f), new Color(0.9f, 0.6f, 0.5f)
        };
        // The engine is reset before it is configured. Then MainMenu loads and one frame runs, so
        // the first command meets a scene that has already had a frame.
        Engine.Reset();
        Engine.buildOrder = BuildOrder;
        // The lambda captures this host, so every scene build gets the same playerData and
        // colorData.
        Engine.sceneBuilder = name => Scenes.Build(name, this);
        Engine.LoadNow("MainMenu");
        Engine.Frame();
    }

    /// <summary>Runs one command; false when the program ends.</summary>
    public bool Run(string line)
    {
        // Splitting at most once keeps the rest of the line whole, so a path such as "Table
        // 1/Order" can contain spaces; a blank line gives no parts and is ignored.
        string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "quit":
                return false;
            case "load":
                // An unknown scene name prints a message and returns before any frame runs.
                if (Array.IndexOf(BuildOrder, arg) < 0) { Console.WriteLine($"no scene named {arg}"); return true; }
                Engine.LoadNow(arg);
                break;
            case "press":
            case "hold":
            case "release":
                // Key names match KeyCode without regard to case, so "press space" gives
                // KeyCode.Space.
                if (!Enum.TryParse(arg, true, out KeyCode key)) { Console.WriteLine($"no key named {arg}"); return true; }
                if (parts[0] == "press") Engine.Press(key);
                else if (parts[0] == "hold") Engine.Hold(key);
                else Engine.Release(key);
                break;
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) { Console.WriteLine("wait SECONDS"); return true; }
                // The loop runs one frame fewer than seconds divided by the frame time, because
                // one more frame runs after the switch. With a deltaTime of 0.02, "wait 1" rounds
                // to 50, the loop runs 49 frames and the closing frame makes 50. "wait 0" still
                // runs that one closing frame.
                for (int i = 1; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Frame();
                break;
            case "enter":
            case "exit":
                Collider2D other = Resolve(arg)?.GetComponent<Collider2D>();
                PlayerInteraction body = UnityEngine.Object.FindObjectOfType<PlayerInteraction>();
                if (other == null || body == null) { Console.WriteLine($"no player or no trigger named {arg}"); return true; }
                // Calls the player body's trigger handlers directly with the named collider, as if
                // physics had reported the overlap; if several PlayerInteraction objects exist,
                // FindObjectOfType picks one of them.
                body.gameObject.SendMessage(parts[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", other);
                break;
            case "click":
                GameObject target = Resolve(arg);
                Button button = target?.GetComponent<Button>();
                // An inactive object or a disabled button counts as missing, and the covered check
                // follows, so onClick runs only for a button that is active, enabled and not
                // covered.
                if (button == null || !target.activeInHierarchy || !button.enabled) { Console.WriteLine($"no button at {arg}"); return true; }
                if (Covered(target.transform)) { Console.WriteLine($"{arg} is covered"); return true; }
                button.onClick.Invoke();
                break;
            case "show":
                if (arg == "") foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()) Show(root, 0);
                else if (Resolve(arg) is GameObject shown && shown) Show(shown, 0);
                else Console.WriteLine($"nothing at {arg}");
                // show returns before the frame, so inspecting the scene never advances the game.
                return true;
            default:
                Console.WriteLine("commands: load SCENE, press KEY, hold KEY, release KEY, wait SECONDS, enter NAME, exit NAME, click PATH, show [PATH], quit");
                return true;
        }
        // Every accepted command except show ends with one frame, and a quit that the scripts
        // request during that frame ends the program.
        Engine.Frame();
        return !Engine.quitRequested;
    }

    /// <summary>Names or child indices joined by '/': the first is any active object's name.</summary>
    public static GameObject Resolve(string path)
    {
        string[] steps = path.Split('/');
        // GameObject.Find returns only active objects, so the first step must name an active
        // object; each later step goes down one level.
        GameObject found = GameObject.Find(steps[0]);
        foreach (string step in steps.Skip(1))
        {
            if (found == null) return null;
            Transform t = found.transform;
            // A number picks a child by index, and an index out of range gives null. A name
            // prefers an active child over an inactive one with the same name, because the stable
            // sort puts false, meaning active, first. For example, "Menu/MainPanel/0" gives Play.
            if (int.TryParse(step, out int index)) found = index < t.childCount ? t.GetChild(index).gameObject : null;
            else found = t.Cast<Transform>().Select(c => c.gameObject).OrderBy(c => !c.activeInHierarchy).FirstOrDefault(c => c.name == step);
        }
        return found;
    }

    /// <summary>An active later sibling of t, or of an ancestor, that carries an Image is drawn over t and takes its click.</summary>
    static bool Covered(Transform t)
    {
        // Walks from t up to the last object that has a parent. At each level, any later sibling
        // that is itself active and carries an Image covers t. activeSelf is enough because the
        // sibling shares the same parent, which is active whenever the target is active in the
        // hierarchy. Root objects are never compared with each other.
        for (; t.parent != null; t = t.parent)
            if (t.parent.Cast<Transform>().SkipWhile(c => c != t).Skip(1).Any(c => c.gameObject.activeSelf && c.GetComponent<Image>() != null)) return true;
        return false;
    }

    static void Show(GameObject g, int depth)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!g.activeInHierarchy) return;
        // Indents two spaces per depth; the cast to Vector2 leaves out z.
        string line = new string(' ', depth * 2) + g.name + " @" + (Vector2)g.transform.position;
        if (g.GetComponent<Text>() is Text text && text) line += $" \"{text.text}\"";
        if (g.GetComponent<Image>() is Image image && image)
        {
            line += $" image={image.sprite?.name ?? "none"}";
            if (image.fillAmount != 1) line += $" fill={image.fillAmount:0.00}";
            // Comparing the printed forms treats any color that prints the same as white as white.
            if (image.color.ToString() != Color.white.ToString()) line += $" color={image.color}";
        }
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sr && sr) line += $" sprite={sr.sprite?.name ?? "none"}";
        if (g.GetComponent<Camera>() is Camera cam && cam) line += $" background={cam.backgroundColor}";
        if (g.GetComponent<Button>() != null) line += " [button]";
        Console.WriteLine(line);
        foreach (Transform child in g.transform) Show(child.gameObject, depth + 1);
    }
}
