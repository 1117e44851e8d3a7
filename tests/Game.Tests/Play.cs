// Test helper: launches the game from its start on a fresh save and drives it as the Player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

    /// <summary>A new launch: every object gone, a fresh save folder (or the given one), then the game's start.</summary>
    public static void Launch(string saveFolder = null)
    {
        Engine.Reset();
        RestoreStatics();
        Application.persistentDataPath = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        // As the Player does: TimeManager's server is the stand-in on this machine.
        WWW.hostMap["coupon.timeserver.example"] = "127.0.0.1:" + TimeServer.Start();
        Engine.Boot();
        Engine.Run(2f);
    }

    static List<(FieldInfo field, object value)> statics;

    /// <summary>
    /// Unity launches once per process; a test launch puts the game's statics (and the stand-ins')
    /// back to what they held before the first launch, collections as copies.
    /// </summary>
    static void RestoreStatics()
    {
        statics ??= typeof(UserData).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral).Select(f => (f, Copy(f.GetValue(null)))).ToList();
        foreach (var (field, value) in statics)
        {
            if (!field.IsInitOnly) field.SetValue(null, Copy(value));
            else if (field.GetValue(null) is IList list && !(list is Array)) { list.Clear(); foreach (var item in (IList)value) list.Add(item); }
            else if (field.GetValue(null) is IDictionary map) { map.Clear(); foreach (DictionaryEntry e in (IDictionary)value) map.Add(e.Key, e.Value); }
        }
    }

    static object Copy(object value)
    {
        if (value is Array array) return array.Clone();
        if (value is IList list) { var copy = (IList)Activator.CreateInstance(value.GetType()); foreach (var item in list) copy.Add(item); return copy; }
        if (value is IDictionary map) { var copy = (IDictionary)Activator.CreateInstance(value.GetType()); foreach (DictionaryEntry e in map) copy.Add(e.Key, e.Value); return copy; }
        return value;
    }

    public static void Run(float seconds = 1f) => Engine.Run(seconds);

    /// <summary>A launch (unless the game is already at its start), then the privacy agreement (if not yet given)
    /// and the intro's end: the title, its daily popup open.</summary>
    public static MainScene ToTitle(string saveFolder = null, bool launch = true)
    {
        if (launch) Launch(saveFolder);
        // A save that has agreed starts at the intro.
        if (Scene == "PermissionScene")
        {
            var permission = Live<PermissionScene>();
            Tap(permission, "agreeToggle");
            Tap(permission, "gameStartBtn");
        }
        Call(Live<IntroScene>(), "ChangeMainScene");
        Run(2f);
        return Live<MainScene>();
    }

    /// <summary>The live component of a type, an active one first.</summary>
    public static T Live<T>() where T : Component
    {
        var all = Engine.AllComponents().OfType<T>().ToList();
        return all.LastOrDefault(c => c.gameObject.activeInHierarchy) ?? all.LastOrDefault();
    }

    public static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Members).GetValue(owner);

    /// <summary>A player's tap on a button or toggle held in a field, then a second of frames.</summary>
    public static void Tap(object owner, string field)
    {
        var target = Field<Selectable>(owner, field);
        if (!Tappable(target)) Assert.Fail($"{field} is not tappable: {Engine.Untouchable(target) ?? "not interactable"}");
        if (target is Toggle t) t.isOn = !t.isOn;
        else ((Button)target).onClick.Invoke();
        Run();
    }

    /// <summary>What the Player's tap reaches: a touch gets to it (Engine.Untouchable), and it and its groups are interactable.</summary>
    public static bool Tappable(Selectable s) => Engine.Untouchable(s) == null && s.IsInteractable();

    /// <summary>What the Player's screen shows: active, not clear, under no group of alpha 0.</summary>
    public static bool Shown(Graphic g) => g.gameObject.activeInHierarchy && g.color.a > 0 && Engine.Groups(g).All(cg => cg.alpha > 0);

    /// <summary>What a scene's button or an animation event calls by name, then a second of frames.</summary>
    public static void Call(object owner, string method, params object[] args)
    {
        var m = owner.GetType().GetMethods(Members).First(x => x.Name == method && x.GetParameters().Length == args.Length);
        try { m.Invoke(owner, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
        Run();
    }

    /// <summary>The notice's button, as a player closes the notice before touching anything else.</summary>
    public static void CloseNotice() => Tap(NoticePopup.Instance, "btn");

    public static void Back()
    {
        Input.PressKey(KeyCode.Escape);
        Run();
    }

    public static string Scene => Engine.SceneName;
    public static Layer TopLayer => LayerManager.Instance.activeLayer.LastOrDefault();
    public static void NoErrors() => Assert.Empty(UnityEngine.Debug.errors);
}
