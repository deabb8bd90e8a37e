/*
 * Receives payment results as comma-separated strings and passes the paid id to a one-shot
 * callback registered through SetCallback.
 */
using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour
{

  private Action<int> callback;


  private static AdPayCallback mInstance = null;

  public static AdPayCallback Instance
  {
    get
    {
      return mInstance;
    }
  }

  private void Awake()
  {
    Debug.Log("+++AdPayCallback Awake: ");
    mInstance = this;
   
    DontDestroyOnLoad(gameObject);

  }





  public void handleResult(string result)
  {
    Debug.Log("+++AdPayCallback handleResult: " + result);
    if (!string.IsNullOrEmpty(result))
    {
      string[] parts = result.Split(',');
      // A result of "1,5,x" calls the callback with 5 and then clears it; any other leading code
      // leaves the callback waiting.
      if (parts[0].Equals("1"))
      {
        Debug.Log("+++AdPayCallback payid : " + parts[1]);
        Debug.Log("+++AdPayCallback payStr : " + parts[2]);
        if (callback != null)
        {
          callback(int.Parse(parts[1]));
          callback = null;
        }
      }
    }
  }
  public void SetCallback(Action<int> action)
  {
    callback = action;

    // In debug mode the callback fires at once with the parsed debugPayStr and stays stored.
    if (Adunion4Unity.Instance.isDebug)
    {

      callback(int.Parse(Adunion4Unity.Instance.debugPayStr));
    }

  }

}
