// Plain stand-in for the Unity engine's Java bridge, which cannot run here: a Java class name finds the
// stand-in type of that full name in this assembly; its members are reached by name and argument count.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public class AndroidJavaObject : IDisposable
  {
    internal object target;
    internal Type type;

    internal AndroidJavaObject(object target)
    {
      this.target = target;
      type = target.GetType();
    }

    protected AndroidJavaObject()
    {
    }

    public T Call<T>(string methodName, params object[] args)
    {
      return Invoke<T>(methodName, args);
    }

    // AndroidJavaObject arguments go in unwrapped, object results come back wrapped.
    internal T Invoke<T>(string methodName, object[] args)
    {
      BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
      MethodInfo method = type.GetMethods(flags).First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
      return Wrap<T>(method.Invoke(target, args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).target : a).ToArray()));
    }

    internal static T Wrap<T>(object value)
    {
      return value != null && typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
    }

    public void Dispose()
    {
    }
  }

  public class AndroidJavaClass : AndroidJavaObject
  {
    public AndroidJavaClass(string className)
    {
      type = Type.GetType(className, true);
    }

    public void CallStatic(string methodName, params object[] args)
    {
      Invoke<object>(methodName, args);
    }

    public T CallStatic<T>(string methodName, params object[] args)
    {
      return Invoke<T>(methodName, args);
    }

    public T GetStatic<T>(string fieldName)
    {
      return Wrap<T>(type.GetField(fieldName).GetValue(null));
    }
  }
}
