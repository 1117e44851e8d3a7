// The host's part (what Unity's player and the device do): starts the game, runs the player loop and
// reads a player's commands from standard input, one per line. See README.md for the commands.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
    static int urls, errors, ads, vibrations, sounds, purchases, walls;
    static string scene, bgm;

    public static int Main()
    {
        if (!WWW.hostMap.ContainsKey("coupon.timeserver.example"))
            WWW.hostMap["coupon.timeserver.example"] = "127.0.0.1:" + TimeServer.Start();
        Engine.Boot();
        Engine.Run(2f);
        Report();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
            Report();
        }
        return 0;
    }

    static void Execute(string line)
    {
        string[] parts = line.Split(' ', 3);
        string arg = parts.Length > 2 ? parts[2] : null;
        switch (parts[0])
        {
            case "screen": Screen(); return;
            case "tap": Tap(Member(parts[1])); break;
            case "call": Call(parts[1], arg, true); break;
            case "event": Call(parts[1], arg, false); break;
            case "type": Type(Member(parts[1]), arg ?? ""); break;
            case "hold": Touch((Component)Member(parts[1]), float.Parse(arg)); break;
            case "drag": Touch((Component)Member(parts[1]), 0, arg.Split(' ').Select(float.Parse).ToArray()); break;
            case "back": Input.PressKey(KeyCode.Escape); break;
            case "wait": Engine.Run(float.Parse(parts[1])); return;
            case "network": Application.internetReachability = parts[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
            case "focus": Engine.Focus(false); Engine.Step(); Engine.Focus(true); break;
            case "quit": Application.Quit(); return;
            default: Console.WriteLine("! unknown command"); return;
        }
        Engine.Run(1f);
    }

    /// <summary>The live component of a class that a player can reach: an active one in the current scene or
    /// in an open popup (a layer, or the notice while it shows); managers kept across scenes are not reached.</summary>
    static Component Live(string className) =>
        Engine.AllComponents().LastOrDefault(c => c.GetType().Name == className && c.gameObject.activeInHierarchy
            && (Engine.InScene(c.gameObject) || c.GetComponentInParent<Layer>() != null || c.GetComponentInParent<NoticePopup>()?.canvasGroup.blocksRaycasts == true))
        ?? throw new Exception("no " + className + " on the screen: only the current scene and its open popups can be touched");

    /// <summary>"Class.field" or "Class.field[i]" to the object the field holds; more ".field" parts go on from there.</summary>
    static object Member(string path)
    {
        string[] p = path.Split('.');
        object value = Live(p[0]);
        foreach (string part in p.Skip(1))
        {
            string name = part.Split('[')[0];
            var field = value.GetType().GetField(name, Members) ?? throw new Exception($"{value.GetType().Name} has no field {name}");
            value = field.GetValue(value);
            if (part.Contains('[')) value = ((IList)value)[int.Parse(part.Split('[', ']')[1])];
        }
        return value;
    }

    /// <summary>Whether a touch reaches a component (Engine.Untouchable: the notice while it shows, else the top
    /// popup while one is open, else the scene), and for a Selectable whether it and its groups are interactable;
    /// if not, a line says why.</summary>
    static bool Reached(Component c)
    {
        string why = Engine.Untouchable(c) ?? (c is Selectable s && !s.IsInteractable() ? "not interactable" : null);
        if (why != null) Console.WriteLine($"  (refused: {c.GetType().Name} {c.name} {why})");
        return why == null;
    }

    static void Tap(object target)
    {
        if (!(target is Button || target is Toggle)) throw new Exception("not a button or toggle");
        if (!Reached((Selectable)target)) return;
        if (target is Button b) b.onClick.Invoke();
        else if (target is Toggle t) t.isOn = !t.isOn;
    }

    /// <summary>A finger put on a component's object, held for some seconds or moved to a screen point, then
    /// lifted: each pointer event goes to the nearest object up the hierarchy that handles it, and
    /// Input.GetTouch(0) follows the finger, as on a device; a group above that blocks no raycasts stops it.</summary>
    static void Touch(Component target, float seconds, float[] to = null)
    {
        if (!Reached(target)) return;
        var data = new PointerEventData { position = Input.touchPosition = target.transform.position };
        Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        if (to != null)
        {
            Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            Engine.Step();
            data.position = Input.touchPosition = new Vector2(to[0], to[1]);
            Send<IDragHandler>(target, h => h.OnDrag(data));
            Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
        }
        Engine.Run(seconds);
        Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
    }

    static void Send<T>(Component target, Action<T> handle)
    {
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            T[] handlers = t.gameObject.GetComponents<T>();
            foreach (var h in handlers) handle(h);
            if (handlers.Length > 0) return;
        }
    }

    static void Type(object target, string text)
    {
        if (target is Selectable field && !Reached(field)) return;
        if (target is InputField f) { f.text = text; f.onEndEdit.Invoke(text); }
        else if (target is Slider s) s.value = float.Parse(text);
        else throw new Exception("not an input field or slider");
    }

    /// <summary>"Class.Method" or "Class.field[i].Method"; parameters the game leaves optional take their defaults.
    /// A touch (a scene's button) must reach its owner; an animation event reaches the current scene's
    /// components whatever popup is open.</summary>
    static void Call(string path, string arg, bool touch)
    {
        int dot = path.LastIndexOf('.');
        object owner = dot > path.IndexOf('.') ? Member(path.Substring(0, dot)) : Live(path.Substring(0, dot));
        if (touch && !Reached((Component)owner)) return;
        if (!touch && !Engine.InScene(((Component)owner).gameObject)) { Console.WriteLine("  (an animation event reaches only the current scene)"); return; }
        string name = path.Substring(dot + 1);
        int given = arg == null ? 0 : 1;
        var method = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(m => m.Name == name && m.GetParameters().Length >= given
                         && m.GetParameters().Skip(given).All(x => x.IsOptional))
                     ?? throw new Exception($"{owner.GetType().Name} has no public method {name}");
        object[] args = method.GetParameters().Select((x, i) => i < given ? Convert(arg, x.ParameterType) : x.DefaultValue).ToArray();
        object result;
        try { result = method.Invoke(owner, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
        if (result is IEnumerator routine) ((MonoBehaviour)owner).StartCoroutine(routine);
    }

    static object Convert(string s, System.Type t) =>
        t.IsEnum ? Enum.Parse(t, s) : System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>The renderer's part: the open popups, bottom first, then the visible texts and sprites, in scene
    /// order (not the blank sprites the engine gives an Image no scene filled).</summary>
    static void Screen()
    {
        foreach (var layer in LayerManager.Instance.activeLayer) Console.WriteLine("  [popup] " + layer.layerType);
        foreach (var c in Engine.AllComponents().Where(Visible))
        {
            string shown = c switch
            {
                Text t when t.enabled && !string.IsNullOrEmpty(t.text) => '"' + t.text.Replace("\n", "\\n") + '"',
                TMPro.TMP_Text t when t.enabled && !string.IsNullOrEmpty(t.text) => '"' + t.text.Replace("\n", "\\n") + '"',
                Image i when i.enabled && i.sprite != null && i.sprite.name != "sprite" => "[" + i.sprite.name + "]",
                _ => null,
            };
            if (shown != null) Console.WriteLine($"  {c.transform.parent?.name}/{c.name}: {shown}");
        }
    }

    static bool Visible(Component c)
    {
        if (!c.gameObject.activeInHierarchy || c is Graphic g && g.color.a == 0) return false;
        return !Engine.Groups(c).Any(cg => cg.alpha == 0);
    }

    /// <summary>What the device would show or do since the last command.</summary>
    static void Report()
    {
        if (Engine.SceneName != scene) Console.WriteLine("  [scene] " + (scene = Engine.SceneName));
        var music = Engine.AllComponents().OfType<AudioSource>().FirstOrDefault(a => a.loop && a.isPlaying)?.clip?.name;
        if (music != bgm) Console.WriteLine("  [bgm] " + ((bgm = music) ?? "(stopped)"));
        foreach (var u in Application.openedURLs.Skip(urls)) Console.WriteLine("  [url] " + u);
        urls = Application.openedURLs.Count;
        foreach (var o in AudioSource.oneShots.Skip(sounds)) Console.WriteLine("  [sfx] " + o);
        sounds = AudioSource.oneShots.Count;
        foreach (var a in Day7ADLib.shown.Skip(ads)) Console.WriteLine("  [ad] " + a);
        ads = Day7ADLib.shown.Count;
        foreach (var p in Day7InappManager.requests.Skip(purchases)) Console.WriteLine("  [purchase] " + p + " (unpaid)");
        purchases = Day7InappManager.requests.Count;
        int opened = TnkAd.Plugin.openCount + TapjoyUnity.Tapjoy.openCount + Nas.Plugin.openCount + IgaworksUnityAOS.IgaworksUnityPluginAOS.Adpopcorn.openCount;
        if (opened > walls) Console.WriteLine("  [offerwall] opened");
        walls = opened;
        if (Handheld.vibrations > vibrations) Console.WriteLine("  [vibrate]");
        vibrations = Handheld.vibrations;
        foreach (var e in UnityEngine.Debug.errors.Skip(errors)) Console.WriteLine("  [error] " + e.Split('\n')[0]);
        errors = UnityEngine.Debug.errors.Count;
        if (Application.quitRequested) Console.WriteLine("  [quit]");
    }
}
