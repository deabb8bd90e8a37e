// Plain stand-in for Unity's Android player, which cannot run here: the current activity, and
// UnitySendMessage queued for the next Engine.Frame, which hands it to that GameObject's behaviours.
using UnityEngine;

namespace com.unity3d.player
{
  public class UnityPlayer
  {
    public static Activity currentActivity = new Activity();

    public static void UnitySendMessage(string gameObjectName, string methodName, string message)
    {
      Engine.messages.Add(new[] { gameObjectName, methodName, message });
    }
  }

  public class Activity
  {
    readonly object window = new object();

    public object getWindow()
    {
      return window;
    }
  }
}
