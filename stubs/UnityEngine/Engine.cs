// Plain stand-in for the Unity engine, which cannot run here: the host's frame loop, clock, input,
// log and PlayerPrefs, with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
  public static class Engine
  {
    internal static readonly List<GameObject> scene = new List<GameObject>();
    internal static readonly List<string[]> messages = new List<string[]>();
    static readonly List<(IEnumerator routine, float resumeAt)> routines = new List<(IEnumerator, float)>();

    // One frame of the host: clock, input, queued UnitySendMessage calls, Update, coroutines.
    public static void Frame(float seconds, params Touch[] touches)
    {
      Time.realtimeSinceStartup += seconds;
      Input.touches = touches;

      string[][] sent = messages.ToArray();
      messages.Clear();
      foreach (string[] m in sent)
      {
        GameObject go = scene.Find(g => g.activeSelf && g.name == m[0]);
        if (go == null) continue;
        foreach (Component c in go.components.ToArray())
        {
          Call(c, m[1], m[2]);
        }
      }

      foreach (GameObject go in scene.ToArray())
      {
        foreach (Component c in go.components.ToArray())
        {
          if (go.activeSelf && c is MonoBehaviour) Call(c, "Update");
        }
      }

      foreach (var r in routines.ToArray())
      {
        if (r.resumeAt <= Time.realtimeSinceStartup)
        {
          routines.Remove(r);
          Run(r.routine);
        }
      }
    }

    internal static object Call(object target, string method, params object[] args)
    {
      MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
      return m == null ? null : m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
    }

    // Runs a coroutine to its next yield and keeps it until its WaitForSeconds has run out.
    internal static void Run(IEnumerator routine)
    {
      if (routine.MoveNext())
      {
        WaitForSeconds wait = routine.Current as WaitForSeconds;
        routines.Add((routine, Time.realtimeSinceStartup + (wait == null ? 0 : wait.seconds)));
      }
    }
  }

  public static class Time
  {
    /// <summary>
    /// Advances only by the seconds given to Engine.Frame, unlike Unity, where it follows the real
    /// clock.
    /// </summary>
    public static float realtimeSinceStartup { get; internal set; }
  }

  public class WaitForSeconds
  {
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
      this.seconds = seconds;
    }
  }

  public enum TouchPhase { Began }

  public struct Vector2
  {
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }
  }

  public struct Touch
  {
    public TouchPhase phase;
    public Vector2 position;
  }

  public static class Input
  {
    internal static Touch[] touches = new Touch[0];

    public static int touchCount { get { return touches.Length; } }

    public static Touch GetTouch(int index)
    {
      return touches[index];
    }
  }

  public static class Debug
  {
    public static void Log(object message)
    {
      // Writes to standard output, where Unity writes to its own log and console.
      Console.WriteLine(message);
    }
  }

  public static class PlayerPrefs
  {
    /// <summary>
    /// Values last only in memory for this run, unlike Unity, which saves PlayerPrefs to storage.
    /// </summary>
    static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue)
    {
      int value;
      return ints.TryGetValue(key, out value) ? value : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
      ints[key] = value;
    }
  }
}
