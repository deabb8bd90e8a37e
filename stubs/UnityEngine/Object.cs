// Plain stand-in for the Unity engine, which cannot run here: the scene's objects, components and
// behaviours, with only the members that the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Object
  {
    public string name { get; set; }

    /// <summary>
    /// Only null gives false here; in Unity a destroyed object also gives false.
    /// </summary>
    public static implicit operator bool(Object obj)
    {
      return obj != null;
    }

    public static void DontDestroyOnLoad(Object target)
    {
      // No scene is ever unloaded here.
    }

    public static T FindObjectOfType<T>() where T : Object
    {
      return Engine.scene.Where(go => go.activeSelf).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
    }
  }

  public class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name = "New Game Object")
    {
      this.name = name;
      transform = AddComponent<Transform>();
      Engine.scene.Add(this);
    }

    public Transform transform { get; private set; }

    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value)
    {
      activeSelf = value;
    }

    public T AddComponent<T>() where T : Component
    {
      T component = (T)System.Activator.CreateInstance(typeof(T));
      component.gameObject = this;
      components.Add(component);
      Engine.Call(component, "Awake");
      return component;
    }

    public T[] GetComponents<T>()
    {
      return components.OfType<T>().ToArray();
    }

    public T[] GetComponentsInChildren<T>()
    {
      // Includes components on inactive objects, where Unity's call without arguments skips them.
      return GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }

    public Transform transform { get { return gameObject.transform; } }

    public new string name { get { return gameObject.name; } }
  }

  public class Transform : Component
  {
    internal readonly List<Transform> children = new List<Transform>();
    Transform parent;

    /// <summary>
    /// A null parent throws here, where Unity moves the transform to the scene root.
    /// </summary>
    public void SetParent(Transform parent)
    {
      if (this.parent != null) this.parent.children.Remove(this);
      this.parent = parent;
      parent.children.Add(this);
    }
  }

  public class MonoBehaviour : Component
  {
    public void StartCoroutine(string methodName, object value = null)
    {
      Engine.Run((System.Collections.IEnumerator)Engine.Call(this, methodName, value));
    }
  }
}
