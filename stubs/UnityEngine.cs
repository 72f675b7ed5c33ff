// stand-in for the Unity engine: only what the mod calls, plus Input.Frame, which plays the
// engine's frame loop for the host
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
  public class Object
  {
    // the stand-in has no scenes to unload
    public static void DontDestroyOnLoad(Object target) {
    }
  }

  public class MonoBehaviour : Object
  {
  }

  public class GameObject : Object
  {
    public string name;

    public GameObject(string name) {
      this.name = name;
    }

    public T AddComponent<T>() where T : MonoBehaviour {
      T component = (T)Activator.CreateInstance(typeof(T), true);
      Input.components.Add(component);
      return component;
    }
  }

  // mouse and joystick buttons come last, Mouse0 first of them
  public enum KeyCode
  {
    BackQuote, F, F5, F6, F7,
    LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
    Mouse0
  }

  public static class Input
  {
    // every component added, updated each frame
    internal static List<MonoBehaviour> components = new List<MonoBehaviour>();
    private static HashSet<KeyCode> held = new HashSet<KeyCode>();
    private static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key) {
      return held.Contains(key);
    }

    public static bool GetKeyDown(KeyCode key) {
      return held.Contains(key) && !heldBefore.Contains(key);
    }

    // one frame: the keys are held, then each component's Update runs, public or not
    public static void Frame(params KeyCode[] keys) {
      heldBefore = held;
      held = new HashSet<KeyCode>(keys);
      foreach (MonoBehaviour component in components.ToArray())
      {
        MethodInfo update = component.GetType().GetMethod("Update",
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        update?.Invoke(component, null);
      }
    }
  }

  public static class Debug
  {
    public static void Log(object message) {
      Console.WriteLine(message);
    }
  }
}
