using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes the scripts ask for, holding only the objects that the scripts look up, and
/// the pieces that several scenes share.
/// </summary>
public static partial class Scenes
{
    public const int GroundLayer = 8;

    public static void Build(string name, Host host)
    {
        switch (name)
        {
            case "MainMenu":
                MainMenu(host);
                break;
            case "TransitionTesting1":
            case "TransitionTesting2":
                LevelLoader(host);
                new GameObject("TranTest").AddComponent<TranTest>();
                break;
            default:
                Level(host);
                break;
        }
    }

    /// <summary>A new object under parent at the local position.</summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>A new UI object (RectTransform) under parent.</summary>
    public static GameObject Ui(string name, Transform parent, float width = 100, float height = 30)
    {
        var g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent, false);
        ((RectTransform)g.transform).rect = new Rect(width, height);
        return g;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Picture(string name, Transform parent, string sprite = null)
    {
        Image image = Ui(name, parent).AddComponent<Image>();
        image.sprite = sprite == null ? null : Sprite(sprite);
        return image;
    }

    /// <summary>A button on the object that calls target's method, as the editor wires it.</summary>
    public static Button Wire(GameObject g, UnityEngine.Object target, string method, object argument = null)
    {
        Button b = g.GetComponent<Button>() ?? g.AddComponent<Button>();
        b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }

    /// <summary>Missing art: a blank placeholder with a name.</summary>
    public static Sprite Sprite(string name) => new Sprite { name = name };

    public static List<Sprite> Sprites(string prefix, int count)
    {
        var list = new List<Sprite>();
        for (int i = 0; i < count; i++) list.Add(Sprite(prefix + i));
        return list;
    }

    /// <summary>Sets a field the editor would fill, public or [SerializeField].</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>LevelLoader with its two transitions, child 0 the crossfade and 1 the circle wipe.</summary>
    public static LevelLoaderScript LevelLoader(Host host)
    {
        GameObject loader = Obj("LevelLoader");
        LevelLoaderScript script = loader.AddComponent<LevelLoaderScript>();
        script.playerData = host.playerData;
        script.activeTransition = SceneTransitions.end;
        foreach (string name in new[] { "Crossfade", "CircleWipe" })
        {
            GameObject t = Obj(name, loader.transform);
            t.AddComponent<Animator>();
            t.SetActive(false);
        }
        script.transitionAnimator = loader.transform.GetChild(0).GetComponent<Animator>();
        return script;
    }

    /// <summary>An AudioHandler on g, each sound its own child source named after the field.</summary>
    public static AudioHandler Audio(GameObject g)
    {
        AudioHandler handler = g.AddComponent<AudioHandler>();
        foreach (FieldInfo f in typeof(AudioHandler).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            if (f.FieldType == typeof(AudioSource)) f.SetValue(handler, Obj(f.Name, g.transform).AddComponent<AudioSource>());
            if (f.FieldType == typeof(AudioClip)) f.SetValue(handler, new AudioClip { name = f.Name });
        }
        return handler;
    }

    /// <summary>A scoreboard: children 0 stars, 1 earnings (its child 2 the Text), 2 difficulty; five icons each.</summary>
    public static ScoreboardScript Scoreboard(string name, Transform parent)
    {
        GameObject board = Ui(name, parent, 200, 120);
        foreach (string row in new[] { "Stars", "Earnings", "Difficulty" })
        {
            GameObject holder = Ui(row, board.transform);
            if (row == "Earnings")
            {
                Picture("Icon", holder.transform, "coin");
                Label("Label", holder.transform, "$");
                Label("Amount", holder.transform);
                continue;
            }
            Picture("Background", holder.transform, row.ToLower() + "Background");
            for (int i = 0; i < 5; i++)
            {
                GameObject icon = Ui(row.TrimEnd('s') + i, holder.transform);
                Picture("Empty", icon.transform, row.ToLower() + "Empty");
                Picture("Fill", icon.transform, row.ToLower() + "Full");
            }
        }
        return board.AddComponent<ScoreboardScript>();
    }
}
