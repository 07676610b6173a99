// The example host: does Unity's part and no more. It builds the scene that the game loads (every
// [SerializeField] of the game's components filled), runs it on simulated time, and takes commands
// from standard input: tap NAME, wait SECONDS, screen, quit (also at the end of input).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One simulated frame: Wait(1) runs 20 of them, and a tap is followed by exactly one, so work
    /// the tap starts is applied before the next command is read.
    /// </summary>
    private const float FrameTime = 0.05f;

    // 数组字段的长度, 按代码用到的下标
    private static readonly Dictionary<string, int> ArraySizes = new Dictionary<string, int>
    {
        { "StatusColor", 3 }, { "Options", 16 }, { "BTNsAnimParents", 4 }, { "BTNsParents", 4 }, { "ButtonToggles", 4 },
        { "SceneImgs", 2 }, { "BgImgs", 2 }, { "HairStyles", 27 }, { "RoleImages", 14 }, { "Images", 3 }, { "HairTexts", 27 },
    };
    // 场景里一开始隐藏的物体
    private static readonly string[] HiddenAtStart = { "GamingPanel", "ButtonsParent", "TipObj", "MessageBox", "BTNsParents", "HairStyles", "RoleImages" };
    // 子物体 -> 父物体 (同一组件的字段)
    private static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
    {
        { "MessageText", "MessageBox" }, { "MessageButton", "MessageBox" }, { "DescriptionText", "TipObj" },
        { "ButtonsRect", "ButtonsParent" }, { "OptionsParent", "ButtonsRect" }, { "ButtonToggles", "TogglesParent" }, { "BTNsParents", "TogglesParent" },
    };
    /// <summary>
    /// Names given to the four option-group toggles in BuildScene, so "tap 日常" finds the first
    /// group's toggle by its object name.
    /// </summary>
    private static readonly string[] ToggleNames = { "日常", "出门", "休闲", "其他" };
    // 四组固定选项
    private static readonly int[] HomeOptions = { 4010, 4011, 4013, 4014, 4005, 4006, 4007, 4008, 4015, 4016, 4017, 4018, 4002, 4003, 4004, 4012 };
    /// <summary>
    /// Panels already made, keyed by type. Build stores each MonoEnhanced here before filling its
    /// fields, so two fields of the same panel type share one object, and a field that points back
    /// to a panel still being built ends the recursion.
    /// </summary>
    private static readonly Dictionary<Type, Component> Built = new Dictionary<Type, Component>();

    /// <summary>
    /// Order matters: the resource root is set and the scene is built before Engine.Load, and one
    /// simulated second passes before the first command is read; end of input or a trimmed "quit"
    /// leads to Engine.Quit.
    /// </summary>
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Resources.RootPath = FindResources();
        AudioSource.Played += (source, clip) => Console.WriteLine(source == null
            ? "♪ 音效 " + clip?.name : "♪ 音乐 " + clip?.name + " 音量 " + source.volume);
        BuildScene();
        Run(Engine.Load);
        Wait(1);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Only the first space splits, so a target may itself contain spaces: "tap A B" taps
            // "A B", and "wait 2.5" gives arg "2.5".
            string[] parts = line.Trim().Split(' ', 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "tap":
                    Run(() => Tap(arg));
                    Wait(FrameTime);
                    break;
                case "wait":
                    // The argument is parsed in the current culture, and Parse runs outside Run,
                    // so its exception is not caught by this loop.
                    Wait(float.Parse(arg));
                    break;
                case "screen":
                    Screen();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("命令: tap NAME, wait SECONDS, screen, quit");
                    break;
            }
        }
        Run(Engine.Quit);
    }

    /// <summary>
    /// Walks upward from the working directory, then from the application's base directory, to the
    /// first folder holding Resources/Data, and returns its Resources folder. For example, run from
    /// X/bin/Debug with X/Resources/Data present, it returns X/Resources. It throws only when
    /// neither chain has one.
    /// </summary>
    public static string FindResources()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, "Resources", "Data")))
                {
                    return Path.Combine(d.FullName, "Resources");
                }
            }
        }
        throw new DirectoryNotFoundException("Resources/Data");
    }

    // Unity记录异常后继续运行
    private static void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            // Printing the inner exception when there is one shows the cause rather than the
            // wrapper around it.
            Console.WriteLine("异常: " + (e.InnerException ?? e));
        }
    }

    /// <summary>
    /// Runs whole frames of FrameTime until the total reaches seconds. The 1e-4 margin absorbs
    /// float rounding in t, so Wait(1) runs 20 frames, not 21. Wait(0.12) runs 3 frames (t = 0,
    /// 0.05, 0.1), and zero or a negative value runs none.
    /// </summary>
    private static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += FrameTime)
        {
            Run(() => Engine.Frame(FrameTime));
        }
    }

    /// <summary>
    /// Builds the scene from the three root components, whose fields fill recursively. It then
    /// wires GamingPanel's fixed option buttons, which Fill leaves flat and without IDs.
    /// </summary>
    private static void BuildScene()
    {
        Engine.Loading = true;
        new GameObject("Main Camera").AddComponent<Camera>();
        Build(typeof(GameStart), "GameStart", null);
        Build(typeof(EffectPanel), "EffectPanel", null);
        Build(typeof(HariSwitch), "HariSwitch", null);
        // GamingPanel is in Built only if some field reached it while the three roots were built;
        // otherwise this lookup throws.
        Component panel = Built[typeof(GamingPanel)];
        Transform[] anim = ((RectTransform[])Get(panel, "BTNsAnimParents")).Cast<Transform>().ToArray();
        GameObject[] groups = (GameObject[])Get(panel, "BTNsParents");
        Toggle[] toggles = (Toggle[])Get(panel, "ButtonToggles");
        OptionButton[] options = (OptionButton[])Get(panel, "Options");
        // Each animation parent moves under its group object, and each toggle takes its name from
        // ToggleNames; this relies on those arrays having size 4 in ArraySizes.
        for (int i = 0; i < 4; i++)
        {
            anim[i].SetParent(groups[i].transform);
            toggles[i].name = ToggleNames[i];
        }
        for (int i = 0; i < options.Length; i++)
        {
            // Four options per group, in HomeOptions order: options[5] goes under anim[1] with
            // OptionID 4006. OptionID is set by reflection because it is private and Fill skips
            // int fields.
            options[i].transform.SetParent(anim[i / 4]);
            typeof(OptionButton).GetField("OptionID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(options[i], HomeOptions[i]);
        }
    }

    /// <summary>
    /// Reads a non-public instance field of the component's runtime type. A private field declared
    /// only in a base class is not found, and the null FieldInfo then throws.
    /// </summary>
    private static object Get(Component c, string field) =>
        c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c);

    /// <summary>
    /// Only types from the game's assembly get their serialized fields filled, so engine components
    /// such as Text or Image come out bare.
    /// </summary>
    private static Component Build(Type type, string name, Transform parent)
    {
        bool game = type.Assembly == typeof(GameStart).Assembly;
        // 面板在场景里只有一个
        bool single = typeof(MonoEnhanced).IsAssignableFrom(type);
        if (single && Built.TryGetValue(type, out Component existing))
        {
            return existing;
        }
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        // Transform types use the object's own transform, since a GameObject already has one.
        Component c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
        if (c is Slider slider)
        {
            slider.fillRect = (RectTransform)Child("Fill", go.transform).AddComponent<Image>().transform;
        }
        if (game)
        {
            if (single)
            {
                // The panel is cached before Fill, so a field cycle back to it returns this object
                // instead of building it again.
                Built[type] = c;
            }
            Fill(c);
        }
        return c;
    }

    /// <summary>
    /// The object is inactive only if its exact name is in HiddenAtStart. Array elements such as
    /// HairStyles0 never match, so Make hides those.
    /// </summary>
    private static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(!HiddenAtStart.Contains(name));
        return go;
    }

    /// <summary>
    /// Fills only private instance fields that carry SerializeField and are declared on this exact
    /// type, skipping int fields. Once every value exists, each Parents pair whose two fields both
    /// belong to this component moves the child, or every element of a child array, under the
    /// parent. For example, UIManager's MessageText and MessageButton go under MessageBox.
    /// </summary>
    private static void Fill(Component c)
    {
        Dictionary<string, object> made = new Dictionary<string, object>();
        FieldInfo[] fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
            .Where(f => f.IsDefined(typeof(SerializeField))).ToArray();
        foreach (FieldInfo f in fields.Where(f => f.FieldType != typeof(int)))
        {
            made[f.Name] = Make(f.FieldType, f.Name, c.transform);
            f.SetValue(c, made[f.Name]);
        }
        foreach (KeyValuePair<string, string> p in Parents.Where(p => made.ContainsKey(p.Key) && made.ContainsKey(p.Value)))
        {
            Transform parent = Trans(made[p.Value]);
            IEnumerable<object> children = made[p.Key] is Array a ? a.Cast<object>() : new[] { made[p.Key] };
            foreach (object child in children)
            {
                Trans(child).SetParent(parent);
            }
        }
    }

    private static Transform Trans(object o) => o is GameObject go ? go.transform : ((Component)o).transform;

    /// <summary>
    /// Arrays take their length from ArraySizes, and a name missing there throws. Each element is
    /// named after the field plus its index, so HairStyles gives HairStyles0 to HairStyles26, all
    /// under the same parent. Element names miss HiddenAtStart, so a hidden array is hidden below,
    /// and only when it is a GameObject array.
    /// </summary>
    private static object Make(Type t, string name, Transform parent)
    {
        if (t.IsArray)
        {
            Array array = Array.CreateInstance(t.GetElementType(), ArraySizes[name]);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(Make(t.GetElementType(), name + i, parent), i);
            }
            if (HiddenAtStart.Contains(name) && array is GameObject[] objs)
            {
                foreach (GameObject o in objs)
                {
                    o.SetActive(false);
                }
            }
            return array;
        }
        if (t == typeof(Color))
        {
            // The colour is chosen by the name's last digit: StatusColor0 gives (0,1,0), 1 gives
            // (1,1,0) and 2 gives (1,0,0). A colour field whose name does not end in 0, 1 or 2
            // throws.
            return new[] { new Color(0, 1, 0), new Color(1, 1, 0), new Color(1, 0, 0) }[name.Last() - '0'];
        }
        if (t == typeof(Sprite))
        {
            return new Sprite { name = name };
        }
        if (t == typeof(GameObject) && name.EndsWith("Prefab"))
        {
            return MakePrefab(name);
        }
        if (t == typeof(GameObject))
        {
            return Child(name, parent);
        }
        // Any other type is a component. Its active state follows HiddenAtStart by field name,
        // also when Build returned a cached panel; such a panel keeps the name and parent of its
        // first field.
        Component c = Build(t, name, parent);
        c.gameObject.SetActive(!HiddenAtStart.Contains(name));
        return c;
    }

    // 预制体不在场景里
    private static GameObject MakePrefab(string name)
    {
        GameObject go;
        // OptionButtonPrefab becomes a full OptionButton with its fields filled. OptionButton is
        // not a MonoEnhanced, so each call makes a new one. Every other prefab is an Item carrying
        // EButton, Text and Image, the components the shop and phone lists fetch from their
        // copies.
        if (name == "OptionButtonPrefab")
        {
            go = Build(typeof(OptionButton), "OptionButton", null).gameObject;
        }
        else
        {
            go = new GameObject("Item");
            go.AddComponent<EButton>();
            go.AddComponent<Text>();
            go.AddComponent<Image>();
        }
        Engine.MakeAsset(go);
        return go;
    }

    private static void Tap(string target)
    {
        // Matches an active object by its name or by the first line of its Text. A list item whose
        // text is NAME followed by more lines is therefore tapped by "tap NAME". When several
        // match, the last in Engine.AllObjects order is taken.
        GameObject hit = Engine.AllObjects().LastOrDefault(g => g.activeInHierarchy
            && (g.name == target || g.GetComponent<Text>()?.text.Split('\n')[0] == target));
        if (hit == null)
        {
            Console.WriteLine("没有可点的: " + target);
            return;
        }
        // 事件从被点的物体向上传给第一个能处理的物体
        for (GameObject g = hit; g != null; g = g.transform.parent?.gameObject)
        {
            IEventSystemHandler[] handlers = g.GetComponents<IEventSystemHandler>();
            // The first object up the chain with any event handler takes the tap. Its pointer-down
            // handlers run, then its click handlers, and the walk stops there even if it has
            // neither kind.
            if (handlers.Length > 0)
            {
                foreach (IPointerDownHandler h in handlers.OfType<IPointerDownHandler>())
                {
                    h.OnPointerDown(new PointerEventData());
                }
                foreach (IPointerClickHandler h in handlers.OfType<IPointerClickHandler>())
                {
                    h.OnPointerClick(new PointerEventData());
                }
                return;
            }
        }
    }

    private static void Screen()
    {
        foreach (GameObject root in Engine.AllObjects().Where(g => g.transform.parent == null))
        {
            Print(root, 0);
        }
        Console.WriteLine("--");
    }

    private static void Print(GameObject go, int depth)
    {
        // An inactive object is skipped together with its whole subtree, which is why activeSelf
        // is enough here.
        if (!go.activeSelf)
        {
            return;
        }
        string line = new string(' ', depth * 2) + go.name;
        Text text = go.GetComponent<Text>();
        // Empty texts and fully transparent ones are left out, so a text faded to alpha 0
        // disappears from the screen; line breaks print as " / ".
        if (text != null && text.text != "" && text.color.a > 0)
        {
            line += ": " + text.text.Replace("\n", " / ");
        }
        Slider slider = go.GetComponent<Slider>();
        if (slider != null)
        {
            line += " = " + slider.value.ToString("0.##");
        }
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
        {
            line += toggle.isOn ? " [开]" : " [关]";
        }
        Image image = go.GetComponent<Image>();
        if (image?.sprite != null)
        {
            line += " <" + image.sprite.name + ">";
        }
        RectTransform rect = (RectTransform)go.transform;
        if (rect.offsetMax.y != 0)
        {
            line += " 顶边 " + rect.offsetMax.y;
        }
        foreach (AudioSource source in go.GetComponents<AudioSource>())
        {
            line += " ♪" + source.clip?.name + " 音量 " + source.volume;
        }
        Console.WriteLine(line);
        foreach (Transform child in go.transform)
        {
            Print(child.gameObject, depth + 1);
        }
    }
}
