// The start: plays the Unity player's part and holds no game logic. It registers a builder per
// scene, loads scene 0, runs 30 frames a second of real time and, between frames, the commands
// typed on standard input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player
{
    public const int FramesPerSecond = 30;

    readonly Queue<string> typed = new Queue<string>();
    int waitFrames;
    public bool quit;

    public static int Main()
    {
        Player player = new Player();
        player.Start();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) player.Type(line);
            player.Type("quit");
        });
        reader.IsBackground = true;
        reader.Start();
        Stopwatch clock = Stopwatch.StartNew();
        for (long frame = 1; !player.quit; frame++)
        {
            player.Step();
            long sleep = frame * 1000 / FramesPerSecond - clock.ElapsedMilliseconds;
            if (sleep > 0) Thread.Sleep((int)sleep);
        }
        Host.ApplicationQuit();
        return 0;
    }

    // How many of each list the scenes hold, where it is not 16, by "Type.field" (0 for lists the
    // code fills itself).
    static readonly Dictionary<string, int> ListLengths = new Dictionary<string, int>
    {
        { "BallImage.curSprite", 0 }, { "Panel_Pop_Package.go_packageCue_item", 0 },
        { "BallImageController.balls", 7 }, { "PocketController.pockets", 6 }, { "Panel_MainMenu.obj_redPoint", 8 },
        { "Panel_Pop_Player.text_lable", 3 }, { "Panel_Pop_Player.button_lable", 3 }, { "Panel_Pop_Player.panel_info", 3 },
        { "Panel_Pop_OtherPlayer.button_lable", 3 }, { "Panel_Pop_OtherPlayer.panel_info", 3 },
        { "Panel_Pop_Achievement.button_lable", 3 }, { "Panel_Pop_Achievement.text_lable", 3 },
        { "Panel_Pop_Achievement.scrollRect_panel", 3 }, { "Panel_Pop_Achievement.add_achievement1_item", 3 },
        { "Panel_Pop_Activities.button_lable", 2 }, { "Panel_Pop_Activities.scrollRect_panel", 2 },
        { "Panel_Pop_Money.button_lable", 2 }, { "Panel_Pop_Money.text_lable", 2 }, { "Panel_Pop_Money.scrollRect_panel", 2 },
        { "Panel_Pop_Shop.button_lable", 5 }, { "Panel_Pop_Shop.text_lable", 5 }, { "Panel_Pop_Shop.scrollRect_panel", 5 },
        { "Panel_Pop_Shop.add_shop_item", 5 },
        { "Panel_Pop_Package.button_lable", 5 }, { "Panel_Pop_Package.text_lable", 5 }, { "Panel_Pop_Package.scrollRect_panel", 5 },
        { "Panel_Pop_Mission.button_lable", 4 }, { "Panel_Pop_Mission.text_lable", 4 }, { "Panel_Pop_Mission.scrollRect_panel", 4 },
        { "Panel_Pop_Mission.add_mission_item", 4 },
        { "Panel_Pop_Ranking.btn_type", 2 }, { "Panel_Pop_Ranking.button_lable", 4 }, { "Panel_Pop_Ranking.text_lable", 4 },
        { "Panel_Pop_Ranking.scrollRect_panel", 4 },
        { "Panel_Pop_DailyReward.pfb_weekLogin_item", 7 }, { "Panel_Pop_EnrollGame8.enrollPlayerHead", 8 },
        { "Panel_Pop_CueInfo.image_star", 5 }, { "Panel_Pop_CueInfo.image_pro", 3 }, { "Panel_Pop_CueInfo.text_cueInfo", 3 },
        { "Panel_Pop_CueInfo.image_starAdd", 5 }, { "Panel_Pop_CueInfo.text_proAdd", 3 }, { "Panel_Pop_CueInfo.button_LvUp", 2 },
        { "Panel_Pop_CueLvUp.image_star", 5 }, { "Panel_Pop_CueLvUp.image_pro", 3 }, { "Panel_Pop_CueLvUp.image_proAdd", 3 },
        { "Panel_Pop_CueLvUp.text_cueInfo", 3 }, { "Panel_Pop_CueLvUp.text_proAdd", 3 },
        { "Panel_Pop_CueMax.image_star", 5 }, { "Panel_Pop_CueMax.image_pro", 3 }, { "Panel_Pop_CueMax.text_cueInfo", 3 },
        { "Pop_PackageCue_Item.text_cueInfoName", 3 }, { "Pop_PackageCue_Item.image_star", 5 }, { "Pop_PackageCue_Item.text_cueInfo", 3 },
        { "Pop_ShopCue_Item.text_cueInfoName", 3 },
        { "PanelTournaments.quater", 4 }, { "PanelTournaments.semi", 2 }, { "PanelTournamentItem.players", 2 },
        { "PanelTournamentLoading.playerSign", 7 }, { "PanelManager.allPanel", 10 },
    };

    // The scene builders, then scene 0.
    public void Start()
    {
        Host.OnQuit = () => quit = true;
        foreach (KeyValuePair<string, int> length in ListLengths) Host.ArrayLengths[length.Key] = length.Value;
        Host.RegisterScene(0, LogIn);
        Host.RegisterScene(1, MainMenu);
        Host.RegisterScene(2, Game);
        SceneManager.LoadScene(0);
    }

    // Scene 0: the canvas for pop-ups, LogoMain with its log-in panels, and the billing listener.
    static void LogIn()
    {
        UICanvas();
        GameObject root = Host.SceneObject("LogoMain");
        root.transform.Find("panel_logo0").gameObject.AddComponent<Panel_Logo0>();
        root.transform.Find("panle_login").gameObject.AddComponent<Panel_Login>();
        root.AddComponent<LogoMain>();
        Host.SceneObject("PayListener").AddComponent<PayListener>();
    }

    // Scene 1: the canvas and MainMenuMain with its panels, the side icons' script among them.
    static void MainMenu()
    {
        UICanvas();
        GameObject root = Host.SceneObject("MainMenuMain");
        root.transform.Find("panel_Icon").gameObject.AddComponent<Panel_Icon>();
        root.AddComponent<MainMenuMain>();
    }

    // Scene 2: the canvas, the HUD (found by its name) with the spin ball's size and the pockets
    // to call, then GameMain, which starts the game of the mode set; the tutorial works the HUD's
    // power slider.
    static void Game()
    {
        UICanvas();
        HUD hud = Host.SceneObject("HUD").AddComponent<HUD>();
        hud.spinBall.panelSpin.bigRadius = 80;
        hud.transform.Find("pockets").gameObject.AddComponent<PocketController>();
        GameObject main = Host.SceneObject("GameMain");
        Panel_TutMoveFree tut = main.transform.Find("panel_play/panel_gameTut/panel_tutMoveFree").gameObject.AddComponent<Panel_TutMoveFree>();
        UnityEngine.Object.DestroyImmediate(tut.panel_powerSlider.gameObject);
        tut.panel_powerSlider = hud.powerSlider;
        main.AddComponent<GameMain>();
    }

    // Every scene's canvas: tagged "_UICanvas", with Panel_Bg where pop-ups go.
    static void UICanvas()
    {
        GameObject canvas = Host.SceneObject("Canvas");
        canvas.tag = "_UICanvas";
        canvas.AddComponent<Canvas>();
        canvas.transform.Find("Panel_Bg");
    }

    public void Type(string line)
    {
        lock (typed) typed.Enqueue(line);
    }

    // Every typed command has run, and no wait is pending.
    public bool Idle
    {
        get { lock (typed) return typed.Count == 0 && waitFrames == 0; }
    }

    // One frame, then the typed commands up to the next wait.
    public void Step()
    {
        Host.Frame(1f / FramesPerSecond);
        if (waitFrames > 0)
        {
            waitFrames--;
            return;
        }
        while (!quit && waitFrames == 0)
        {
            string line;
            lock (typed)
            {
                if (typed.Count == 0) return;
                line = typed.Dequeue();
            }
            Run(line);
        }
    }

    public void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Console.WriteLine("> " + line.Trim());
        try
        {
            switch (words[0])
            {
                case "click": Click(words[1], words[2], words.Skip(3).ToArray()); break;
                case "set": Set(words[1], string.Join(" ", words.Skip(2))); break;
                case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                case "pointer": Host.Touch(PointedAt(words[1]), words[2], new Vector2(Number(words[3]), Number(words[4]))); break;
                case "add": Host.SceneObject(words[1]).AddComponent(FindType(words[1])); break;
                case "wait": waitFrames = (int)Math.Round(Number(words[1]) * FramesPerSecond); break;
                case "show": Show(); break;
                case "gizmos": Host.DrawGizmos(); break;
                case "quit": quit = true; break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException) e = e.InnerException;
            Console.WriteLine("error: " + (e is IndexOutOfRangeException ? "missing argument" : e.Message));
        }
    }

    // What a button wired to that method does: the method of the n-th active component of the
    // type, or the class's static method.
    void Click(string target, string method, string[] args)
    {
        Type type = FindType(target.Split('#')[0]);
        MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(x => x.Name == method && x.GetParameters().Length >= args.Length)
            .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
        if (m == null) throw new Exception(type.Name + " has no method " + method + " taking " + args.Length + " arguments");
        ParameterInfo[] ps = m.GetParameters();
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
            values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : Default(ps[i].ParameterType);
        try
        {
            m.Invoke(m.IsStatic ? null : Component(target), values);
        }
        catch (TargetInvocationException e)
        {
            UnityEngine.Debug.LogException(e.InnerException);
        }
    }

    // Types into a field: an InputField's or Text's text, a Slider's value, a Toggle; else the
    // field itself.
    void Set(string path, string value)
    {
        string[] parts = path.Split('.');
        object target = Component(parts[0]);
        for (int i = 1; i < parts.Length - 1; i++) target = Get(target, parts[i]);
        string last = parts[parts.Length - 1];
        object current = Get(target, last);
        if (current is Component && (Member(current, "text") != null || Member(current, "value") != null || Member(current, "isOn") != null))
        {
            target = current;
            last = Member(current, "text") != null ? "text" : Member(current, "value") != null ? "value" : "isOn";
        }
        MemberInfo member = Member(target, last);
        if (member is FieldInfo) ((FieldInfo)member).SetValue(target, Convert(value, ((FieldInfo)member).FieldType));
        else ((PropertyInfo)member).SetValue(target, Convert(value, ((PropertyInfo)member).PropertyType), null);
    }

    // "Type[#n]" or a field of it, "Type[#n].field[.field…]", holding a component or an object.
    static GameObject PointedAt(string path)
    {
        string[] parts = path.Split('.');
        object target = Component(parts[0]);
        for (int i = 1; i < parts.Length; i++) target = Get(target, parts[i]);
        return target is GameObject ? (GameObject)target : ((Component)target).gameObject;
    }

    // The loaded scene, every active object that holds text with that text, and the OnGUI labels.
    void Show()
    {
        Console.WriteLine("scene " + Host.loadedScene);
        foreach (GameObject go in Host.Objects())
            foreach (Component c in go.GetComponents<Component>())
            {
                MemberInfo text = Member(c, "text");
                if (text != null && (!(c is Behaviour) || ((Behaviour)c).enabled) && Get(c, "text") is string)
                    Console.WriteLine("  " + PathOf(go) + ": " + Get(c, "text"));
            }
        foreach (string label in Host.RunGUI()) Console.WriteLine("  GUI: " + label);
    }

    static string PathOf(GameObject go)
    {
        return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
    }

    // "Type" or "Type#n": the n-th (from 1) active component of that type.
    static Component Component(string spec)
    {
        string[] parts = spec.Split('#');
        Type type = FindType(parts[0]);
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        List<Component> found = new List<Component>();
        foreach (GameObject go in Host.Objects())
            foreach (Component c in go.GetComponents<Component>())
                if (type.IsInstanceOfType(c)) found.Add(c);
        if (found.Count < n) throw new Exception("no active " + spec);
        return found[n - 1];
    }

    static Type FindType(string name)
    {
        Assembly game = Assembly.Load("Game");
        List<Assembly> places = new List<Assembly> { game };
        foreach (AssemblyName a in game.GetReferencedAssemblies())
            if (!a.Name.StartsWith("System") && a.Name != "mscorlib") places.Add(Assembly.Load(a));
        foreach (Assembly a in places)
            foreach (Type t in a.GetTypes())
                if (t.FullName == name || t.Name == name) return t;
        throw new Exception("no type " + name);
    }

    static MemberInfo Member(object target, string name)
    {
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MemberInfo m = (MemberInfo)t.GetField(name, any | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, any | BindingFlags.DeclaredOnly);
            if (m != null) return m;
        }
        return null;
    }

    // A field or property, or an element of one: "field[i]".
    static object Get(object target, string name)
    {
        int bracket = name.IndexOf('[');
        if (bracket > 0)
            return ((System.Collections.IList)Get(target, name.Substring(0, bracket)))[int.Parse(name.Substring(bracket + 1).TrimEnd(']'))];
        MemberInfo m = Member(target, name);
        if (m == null) throw new Exception(target.GetType().Name + " has no field " + name);
        return m is FieldInfo ? ((FieldInfo)m).GetValue(target) : ((PropertyInfo)m).GetValue(target, null);
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

    // A typed word as the type asked for: numbers, bools, enums, vectors "x,y[,z]", and objects
    // named by "Type#n" or by the name of an active game object ("null" for none).
    static object Convert(string s, Type t)
    {
        if (t == typeof(string) || t == typeof(object)) return s;
        if (t == typeof(string[])) return s.Split(',');
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(Vector2) || t == typeof(Vector3))
        {
            float[] v = s.Split(',').Select(Number).ToArray();
            Vector3 r = new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
            return t == typeof(Vector2) ? (object)(Vector2)r : r;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            if (s == "null") return null;
            GameObject go = GameObject.Find(s);
            if (go == null) go = Component(s).gameObject;
            return t == typeof(GameObject) ? (object)go : go.GetComponent(t);
        }
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }
}
