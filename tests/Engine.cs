using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The stand-in engine's state is static: its in-process tests never run at the same time.</summary>
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>
/// Base of the in-process tests: each starts with empty preferences in a folder of their own,
/// English, and time at its normal pace, and ends by destroying the root objects it made.
/// </summary>
public abstract class EngineTest : IDisposable
{
    static readonly string lang = Environment.GetEnvironmentVariable("LANG");
    static readonly List<Transform> roots = (List<Transform>)typeof(PlayerLoop).GetField("Roots", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    readonly List<Transform> before;

    static EngineTest()
    {
        // Before PlayerPrefs is first read; child processes are given a folder of their own.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "holes-unit-" + Guid.NewGuid().ToString("N")));
    }

    protected EngineTest()
    {
        before = roots.ToList();
        PlayerPrefs.DeleteAll();
        Lang = "en_US.UTF-8";
        TimeScale.Pause = TimeScale.HangUp = false;
        TimeScale.TimeZoom = 1;
    }

    public void Dispose()
    {
        foreach (Transform root in roots.Except(before).ToList()) UnityEngine.Object.Destroy(root.gameObject);
        Lang = lang;
        TimeScale.Pause = TimeScale.HangUp = false;
        TimeScale.TimeZoom = 1;
    }

    /// <summary>The system language, from LANG as the stand-in reads it.</summary>
    protected static string Lang { set { Environment.SetEnvironmentVariable("LANG", value); } }

    /// <summary>A root object, inactive until its fields are set, as the scene builds it.</summary>
    protected static GameObject Root(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>Typed commands of the start (key, press, release ...), one a line.</summary>
    protected static void Command(string lines) { PlayerLoop.Run(new StringReader(lines)); }

    /// <summary>A serialized or private field, set as the scene file or another class would.</summary>
    protected static void Set(object target, string name, object value) { Field(target.GetType(), name).SetValue(target, value); }

    protected static object Get(object target, string name) { return Field(target.GetType(), name).GetValue(target); }

    static FieldInfo Field(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new MissingFieldException(type.Name, name);
    }

    /// <summary>A private method, called as the engine or a callback would.</summary>
    protected static object Call(object target, string name, params object[] args)
    {
        return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    /// <summary>The player log lines (Debug.Log) written while the action runs.</summary>
    protected static List<string> Log(Action action)
    {
        TextWriter error = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { action(); }
        finally { Console.SetError(error); }
        return log.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList();
    }

    protected static int Count(List<string> log, string part) { return log.Count(l => l.Contains(part)); }
}

/// <summary>Runs a check inside a frame's Update, where input of that frame is seen.</summary>
class Probe : MonoBehaviour
{
    public Action OnUpdate;
    void Update() { if (OnUpdate != null) OnUpdate(); }
}
