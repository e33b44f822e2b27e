// The start: does the Unity host's part for the scripts in src/. It registers the three scenes, built
// in code as their scene files would build them, loads "Main Menu" and plays typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Index order matters: RootFactory builds the b, p and o placeholder arrays for Actions from
    /// this list, so index 0 is carrot, 1 beet, 2 ginger and 3 radish in each, the order the tests
    /// use with Seeds.cur_sel.
    /// </summary>
    static readonly string[] crops = { "carrot", "beet", "ginger", "radish" };

    /// <summary>
    /// The on-screen buttons: each panel's buttons call the public handlers of one script.
    /// </summary>
    static List<(GameObject panel, MonoBehaviour script)> buttons = new();

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line));
    }

    public static void Start()
    {
        // Invariant culture makes float.TryParse read "0.1" and Show print a dot as the decimal
        // mark whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Time and Application state is static, so it is reset each time Start runs again in the
        // same process; a pause left at timeScale 0 would otherwise freeze the next game.
        Time.timeScale = 1;
        Application.hasQuit = false;
        Engine.scenes["Main Menu"] = MainMenuScene;
        Engine.scenes["Root_Factory"] = RootFactory;
        Engine.scenes["GameOver"] = () => buttons = new();
        // Load runs the scene builder at once, but the new scripts get Awake and Start only in the
        // first Engine.Frame.
        Engine.Load("Main Menu");
    }

    /// <summary>
    /// hold KEY... SECONDS, wait SECONDS or click Type.Method; returns the screen after it.
    /// </summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var keys = new HashSet<KeyCode>();
        if (words.Length == 2 && words[0] == "click")
        {
            string[] name = words[1].Split('.');
            // Only an active panel counts, matched by script type name and taken first in list
            // order; with no match FirstOrDefault yields the default tuple, so script is null.
            MonoBehaviour script = buttons.FirstOrDefault(b => b.panel.activeSelf && b.script.GetType().Name == name[0]).script;
            // EmptyTypes limits the lookup to a public parameterless method; "click ShopUI" or a
            // name with two dots leaves handler null.
            MethodInfo handler = name.Length == 2 ? script?.GetType().GetMethod(name[1], Type.EmptyTypes) : null;
            if (handler == null)
                return "no such button on screen: " + words[1];
            Input.held = keys;
            handler.Invoke(script, null);
            string scene = Engine.scene;
            // One frame lets Update see the handler's effects, and a LoadScene it called is
            // carried out at the end of that frame.
            Engine.Frame();
            // A scene swapped in is first seen after its first frame.
            if (Engine.scene != scene)
                Engine.Frame();
        }
        else if (words.Length >= 2 && (words[0] == "hold" || words[0] == "wait" && words.Length == 2)
            && float.TryParse(words[^1], out float seconds)
            && words[1..^1].All(k => char.IsLetter(k[0]) && Enum.TryParse(k, true, out KeyCode key) && keys.Add(key)))
        {
            // Each key word must start with a letter because Enum.TryParse also accepts numbers
            // such as "1"; names match case-insensitively, and a repeated key makes Add fail so
            // the line is unreadable.
            Input.held = keys;
            // Frames are seconds over 0.02, rounded half to even: "hold W 1" runs 50 frames, "hold
            // E 0.02" one, "wait 0.01" none, and negative seconds none.
            for (int i = (int)MathF.Round(seconds / Engine.FrameLength); i > 0; i--)
                Engine.Frame();
            // Releasing all keys makes the next command start with none held, so a key held again
            // counts as pressed down in its first frame.
            Input.held = new HashSet<KeyCode>();
        }
        else
            return "can't read: " + line + " (hold KEY... SECONDS, wait SECONDS, click Type.Method)";
        return Screen();
    }

    /// <summary>
    /// The screen as text: the scene, the pause, and each active object that shows something.
    /// </summary>
    public static string Screen()
    {
        string screen = "== " + Engine.scene + (Time.timeScale == 0 ? " (paused)" : "");
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            var shown = new List<string>();
            if (o.GetComponent<TMP_Text>()?.text is string text)
                shown.Add(text);
            Transform t = o.transform;
            // A body is listed only after it has left the origin or turned from its starting +z
            // facing; both checks use Vector3's tolerant comparison.
            if (o.GetComponent<Rigidbody>() != null && (t.position != Vector3.zero || t.forward != new Vector3(0, 0, 1)))
                shown.Add($"at {Show(t.position)} facing {Show(t.forward)}");
            if (o.GetComponent<Animator>() is Animator animator)
                shown.AddRange(animator.bools.Where(b => b.Value).Select(b => b.Key));
            if (o.GetComponent<AudioSource>()?.isPlaying == true)
                shown.Add("sound playing");
            // Lists the names that click accepts: public parameterless instance methods declared
            // on the panel script's own type, written as Type.Method.
            foreach (var (panel, script) in buttons.Where(b => b.panel == o))
                shown.Add("buttons " + string.Join(" ", script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(m => m.GetParameters().Length == 0).Select(m => script.GetType().Name + "." + m.Name)));
            // A component-less object is a model or a panel.
            if (shown.Count > 0 || o.GetComponent<Component>() == null)
                screen += "\n" + o.name + (shown.Count > 0 ? ": " + string.Join(", ", shown) : "");
        }
        return screen;
    }

    /// <summary>
    /// Up to two decimals with trailing zeros dropped, so (4.999, 0, 6) prints as (5, 0, 6).
    /// </summary>
    static string Show(Vector3 v) => $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})";

    static void MainMenuScene()
    {
        GameObject menu = Add("Main menu");
        MainMenu mainMenu = menu.AddComponent<MainMenu>();
        mainMenu.click = Add("Click").AddComponent<AudioSource>();
        buttons = new() { (menu, mainMenu) };
    }

    static void RootFactory()
    {
        GameObject player = Add("Player");
        Movement movement = player.AddComponent<Movement>();
        movement.Movespd = 5;
        movement.Rotspeed = 10;
        movement.walk = player.AddComponent<AudioSource>();
        Actions actions = player.AddComponent<Actions>();
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        // Triggers sit 6 units out with radius 1; with the player's default radius of 0.5 one
        // fires within 1.5 units, so a player who has walked 5 units toward it is 1 unit away and
        // inside.
        Trigger("shop", new Vector3(6, 0, 0));
        Trigger("well", new Vector3(-6, 0, 0));
        Trigger("plant_spot", new Vector3(0, 0, 6));

        GameObject canvas = Add("Canvas");
        ShopUI shopUI = canvas.AddComponent<ShopUI>();
        Seeds seeds = canvas.AddComponent<Seeds>();
        GameUI gameUI = canvas.AddComponent<GameUI>();
        Timer timer = canvas.AddComponent<Timer>();
        // Menus start inactive, so their buttons cannot be clicked until a script activates the
        // panel.
        GameObject shopMenu = Menu("Shop menu"), seedMenu = Menu("Seed menu"), pauseMenu = Menu("Pause menu");
        // The same five labels go to both ShopUI and Seeds below, so both write the same seed
        // counts.
        TMP_Text[] counts = { Text("Carrot seeds"), Text("Beet seeds"), Text("Ginger seeds"), Text("Radish seeds"), Text("Random seeds") };

        actions.mon_text = Text("Money");
        actions.selection = seeds;
        Set(actions, "shopmenu", shopMenu);
        Set(actions, "seedmenu", seedMenu);
        // These placeholders are never added to Engine.objects, so they never show on screen; only
        // the copies that Instantiate makes do, named with (Clone).
        actions.vegetablesb = crops.Select(c => new GameObject(c + " b")).ToArray();
        actions.vegetablesp = crops.Select(c => new GameObject(c + " p")).ToArray();
        actions.vegetableso = crops.Select(c => new GameObject(c + " o")).ToArray();
        Set(shopUI, "shopmenu", shopMenu);
        shopUI.playerr = player;
        (shopUI.car_txt, shopUI.beet_txt, shopUI.ging_txt, shopUI.rad_txt, shopUI.rand_txt) = (counts[0], counts[1], counts[2], counts[3], counts[4]);
        shopUI.cash = Add("Cash").AddComponent<AudioSource>();
        seeds.shop = shopUI;
        seeds.seedmenu = seedMenu;
        (seeds.car_txt, seeds.beet_txt, seeds.ging_txt, seeds.rad_txt, seeds.rand_txt) = (counts[0], counts[1], counts[2], counts[3], counts[4]);
        Set(gameUI, "pausemenu", pauseMenu);
        gameUI.click = Add("Click").AddComponent<AudioSource>();
        timer.Timer_txt = Text("Time left");
        buttons = new() { (shopMenu, shopUI), (seedMenu, seeds), (pauseMenu, gameUI) };
    }

    /// <summary>
    /// Objects go into the current list, which Engine.Load has just replaced, so a builder's
    /// objects belong only to the scene it builds.
    /// </summary>
    static GameObject Add(string name)
    {
        GameObject o = new GameObject(name);
        Engine.objects.Add(o);
        return o;
    }

    static void Trigger(string tag, Vector3 position)
    {
        GameObject o = Add(tag);
        o.tag = tag;
        o.transform.position = position;
        Collider collider = o.AddComponent<Collider>();
        collider.isTrigger = true;
        collider.radius = 1;
    }

    static GameObject Menu(string name)
    {
        GameObject o = Add(name);
        o.SetActive(false);
        return o;
    }

    static TMP_Text Text(string name) => Add(name).AddComponent<TMP_Text>();

    /// <summary>
    /// Sets a private [SerializeField] field, as the scene file does.
    /// </summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
