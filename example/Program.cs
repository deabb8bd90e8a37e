// The start: plays Unity's part for one short run, frame by frame, with taps where the player taps.
using UnityEngine;

public static class Program
{
  public static void Main()
  {
    new GameObject("Shop").AddComponent<ShopView>();
    Adunion4Unity ads = Adunion4Unity.Instance;

    Debug.Log("== A full-screen ad, 0.2 s after it is asked for");
    ads.ShowFullScreenAd("3");
    // Passes the ad's delay; the tests expect nothing at 0.15 s and the ad by 0.25 s.
    Engine.Frame(0.2f);

    Debug.Log("== The add-cash icon: a tap beside it runs nothing; a tap on it plays the video, then +600 cash and the tip");
    ads.showAddCashIcon();
    Engine.Frame(0.1f, new Touch { phase = TouchPhase.Began, position = new Vector2(10, 10) });
    // The SDK's answer to this tap is queued, so the extra frame below delivers the 600 cash.
    Engine.Frame(0.1f, new Touch { phase = TouchPhase.Began, position = new Vector2(150, 80) });
    Engine.Frame(0.1f);

    Debug.Log("== The lack-gold dialog and its OK: the video, then +5 gold in the profile");
    ads.showlackGoldDialog();
    // Runs the dialog's OK callback as a tap on OK would.
    DialogManager.current.cb();
    Engine.Frame(0.1f);

    Debug.Log("== A payment to remove the ads, answered unpaid: the next full-screen ad is still shown");
    AdPayCallback.Instance.SetCallback(payid => ads.SetAdFree());
    ads.Pay(1, "noads");
    // Delivers the payment SDK's unpaid answer, so the callback above never makes the game
    // ad-free.
    Engine.Frame(0.1f);
    ads.ShowFullScreenAd("3");
    Engine.Frame(0.2f);
  }
}
