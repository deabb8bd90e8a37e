/*
 * Caches the first active T found in the scene, or else creates a GameObject named after T that
 * holds one.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
  private static T mInstance = null;

  public static T instance
  {
    get
    {
      if (mInstance == null)
      {
        mInstance = FindObjectOfType<T>();
      }
      if (mInstance == null)
      {
        mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
      }
      return mInstance;
    }
  }
}
