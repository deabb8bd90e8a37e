/*
 * Holds the single reward callback for video ads, runs it once when a result of 1 arrives, and
 * drives several ad triggers from Update. Awake publishes the instance and keeps it across scene
 * loads; Adunion4Unity adds this component during its own setup. Each frame, Update checks an
 * inactivity timer for a full-screen ad. It then turns a tap on the current video icon into a
 * video request plus a reward callback chosen by Adunion4Unity.curIconName. Gift rewards count
 * watched videos in PlayerPrefs and unlock a gun when the count reaches its target.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdVedioCallBack : MonoBehaviour
{

  private Action callback;

  private static AdVedioCallBack mInstance = null;





  public static AdVedioCallBack Instance
  {
    get
    {
      return mInstance;
    }
  }

  private void Awake()
  {
    Debug.Log("+++AdVedioCallBack Awake: ");
    mInstance = this;
    DontDestroyOnLoad(gameObject);

  }

  public void handleResult(string result)
  {

    Debug.Log("+++AdVedioCallBack handleResult: " + result);
    if (!string.IsNullOrEmpty(result))
    {
      // int.Parse throws on non-numeric text, and any code other than 1 leaves the callback stored
      // for a later result.
      int resultCode = int.Parse(result);
      if (resultCode == 1)
      {



        Debug.Log("+++AdVedioCallBack");
        if (callback != null)
        {
          // The callback is cleared after it runs, so a repeated success message does not grant
          // the reward twice.
          callback();
          callback = null;
        }
      }
    }
  }

  public void SetCallback(Action action)
  {

    callback = action;
    // In debug mode ShowVideoAd only logs, so the reward is granted here immediately and is not
    // cleared.
    if (Adunion4Unity.Instance.isDebug)
    {

      Debug.Log("+++ [Debug]VideoAd callback");
      callback();
    }
  }


  private float normalDelay = 0.2f;
  IEnumerator delayNomal(string index)
  {
    Debug.Log("+++ Ready To Show Nomal Delay");
    yield return new WaitForSeconds(normalDelay);
    Adunion4Unity.Instance.AndroidFullAd(index);
  }

  private float overDelay = 0.2f;
  IEnumerator delayOver()
  {
    Debug.Log("+++ Ready To Show Over Delay");
    yield return new WaitForSeconds(overDelay);
    Adunion4Unity.Instance.AndroidFullAd("12");
  }

  public void showDelayFull(string index)
  {
    // The coroutine is started by its method name, so renaming delayNomal breaks this call; the ad
    // shows after normalDelay seconds.
    StartCoroutine("delayNomal", index);
  }

  public void showDelayOver()
  {
    StartCoroutine("delayOver");
  }

  bool isPause = false;
  float timeAtPauseStart = 0;



  /// <summary>
  /// Arms an inactivity timer on realtimeSinceStartup, which keeps counting while Time.timeScale is
  /// zero.
  /// </summary>
  public void stratPauseTimer()
  {
    Debug.Log("+++ PauseAd Timer Started!");
    timeAtPauseStart = Time.realtimeSinceStartup;
    isPause = true;

  }

  public void stopPauseTimer()
  {
    Debug.Log("+++ PauseAd Timer Stoped!");
    isPause = false;

  }

  void Update()
  {

    // This fires at most once per arming: 5 real seconds with no touch shows full ad "11" and
    // disarms the timer.
    if (isPause && (Time.realtimeSinceStartup - timeAtPauseStart > 5f))
    {
      isPause = false;
      Adunion4Unity.Instance.AndroidFullAd("11");
    }

    // Any touch while the timer is armed restarts the 5-second window; this check runs after the
    // timeout check in the same frame.
    if (isPause && Input.touchCount > 0)
    {
      Debug.Log("+++ PauseAd Timer Restarted!");
      timeAtPauseStart = Time.realtimeSinceStartup;
    }


    // A tap on the visible icon requests the video and registers its reward. The gift icons share
    // video type "19" but each has its own callback, and curIconName holds the base name set by
    // showGiftVideoIcon.
    if (Adunion4Unity.Instance.CheckInVideoIconArea())
    {
      if (Adunion4Unity.Instance.curIconName == "Add600CashIcon")
      {
        Adunion4Unity.Instance.ShowVideoAd("18");
        SetCallback(addCashCallback);
      }

      if (Adunion4Unity.Instance.curIconName == "VictoryX4Icon")
      {
        Adunion4Unity.Instance.ShowVideoAd("15");
        SetCallback(victoryX4Callback);
      }

      if (Adunion4Unity.Instance.curIconName == "GiftSpecialIcon")
      {
        Adunion4Unity.Instance.ShowVideoAd("19");
        SetCallback(giftSpecialCallback);
      }

      if (Adunion4Unity.Instance.curIconName == "GiftAssultIcon")
      {
        Adunion4Unity.Instance.ShowVideoAd("19");
        SetCallback(giftAssultCallback);
      }

      if (Adunion4Unity.Instance.curIconName == "GiftGhostSniperIcon")
      {
        Adunion4Unity.Instance.ShowVideoAd("19");
        SetCallback(giftGhostSniperCallback);
      }
      if (Adunion4Unity.Instance.curIconName == "GiftMachineIcon")
      {
        Adunion4Unity.Instance.ShowVideoAd("19");
        SetCallback(giftMachineCallback);
      }

      if (Adunion4Unity.Instance.curIconName == "GiftSniperIcon")
      {
        Adunion4Unity.Instance.ShowVideoAd("19");
        SetCallback(giftSniperCallback);
      }
    }

    // A tap elsewhere dismisses only the victory x4 icon; with no icon name set, the check is true
    // every frame but matches nothing here.
    if (Adunion4Unity.Instance.CheckInNotVideoIconArea())
    {
      if (Adunion4Unity.Instance.curIconName == "VictoryX4Icon")
      {
        Adunion4Unity.Instance.HiddenVideoIcon();

      }
    }

  }






  public void extraVideoCallback()
  {
  }

  public int addCash = 600;
  public int addGold = 5;

  /// <summary>
  /// AddMoney takes cash as its first argument and gold as its second, as the (0, 5) call in
  /// showlackGoldDialog shows.
  /// </summary>
  public void addCashCallback()
  {
    SingletonMono<DataManager>.instance.AddMoney(addCash, 0);
    DialogManager.Show(DialogIndex.ONESHOTTIPDIALOG, new MsgDialogParam
    {
      msg = "You got " + addCash + " cash from video."
    });
  }

  public int victoryCash = 0;
  public void victoryX4Callback()
  {
    Adunion4Unity.Instance.HiddenVideoIcon();
    // With victoryCash at 100, this adds 300 while the message reports 400 in total.
    SingletonMono<DataManager>.instance.AddMoney(victoryCash * 3, 0);
    DialogManager.Show(DialogIndex.ONESHOTTIPDIALOG, new MsgDialogParam
    {
      msg = "You got " + victoryCash * 4 + " Total."
    });
  }

  /// <summary>
  /// The stored count is the number of views so far. At 3 the toast says 6 more and the count
  /// becomes 4; at 9, the tenth view adds gun 28. The count stops at 10, where the icon hides.
  /// </summary>
  public void giftSpecialCallback()
  {
    int count = PlayerPrefs.GetInt("ADS_COUNT_GiftSpecialIcon", 0);
    if (count < 9)
    {
      Adunion4Unity.Instance.Toast("Watch " + (9 - count) + " more video to unlock the Dead Shot");
    }
    else if (count == 9)
    {
      SingletonMono<DataManager>.instance.AddNewGun(28);
      refreshGunUI();
      Adunion4Unity.Instance.Toast("Dead Shot Unlocked!");
    }
    if (count < 10)
    {
      PlayerPrefs.SetInt("ADS_COUNT_GiftSpecialIcon", count + 1);
    }

    Adunion4Unity.Instance.showGiftSpecialIcon();
  }

  /// <summary>
  /// Same scheme with three views needed: gun 2 unlocks on the third view, when the stored count is
  /// 2.
  /// </summary>
  public void giftAssultCallback()
  {
    int count = PlayerPrefs.GetInt("ADS_COUNT_GiftAssultIcon", 0);
    if (count < 2)
    {
      Adunion4Unity.Instance.Toast("Watch " + (2 - count) + " more video to unlock the Black Snake");
    }
    else if (count == 2)
    {
      SingletonMono<DataManager>.instance.AddNewGun(2);
      refreshGunUI();
      Adunion4Unity.Instance.Toast("Black Snake Unlocked!");
    }
    if (count < 3)
    {
      PlayerPrefs.SetInt("ADS_COUNT_GiftAssultIcon", count + 1);
    }
    Adunion4Unity.Instance.showGiftAssultIcon();
  }

  /// <summary>
  /// Same scheme with five views, unlocking gun 21 when the stored count is 4.
  /// </summary>
  public void giftGhostSniperCallback()
  {
    int count = PlayerPrefs.GetInt("ADS_COUNT_GiftGhostSniperIcon", 0);
    if (count < 4)
    {
      Adunion4Unity.Instance.Toast("Watch " + (4 - count) + " more video to unlock the Red Arrow");
    }
    else if (count == 4)
    {
      SingletonMono<DataManager>.instance.AddNewGun(21);
      refreshGunUI();
      Adunion4Unity.Instance.Toast("Red Arrow Unlocked!");
    }
    if (count < 5)
    {
      PlayerPrefs.SetInt("ADS_COUNT_GiftGhostSniperIcon", count + 1);
    }
    Adunion4Unity.Instance.showGiftGhostSniperIcon();
  }

  /// <summary>
  /// Same five-view scheme, for gun 9.
  /// </summary>
  public void giftMachineCallback()
  {
    int count = PlayerPrefs.GetInt("ADS_COUNT_GiftMachineIcon", 0);
    if (count < 4)
    {
      Adunion4Unity.Instance.Toast("Watch " + (4 - count) + " more video to unlock the Autobot");
    }
    else if (count == 4)
    {
      SingletonMono<DataManager>.instance.AddNewGun(9);
      refreshGunUI();
      Adunion4Unity.Instance.Toast("Autobot Unlocked!");
    }
    if (count < 5)
    {
      PlayerPrefs.SetInt("ADS_COUNT_GiftMachineIcon", count + 1);
    }
    Adunion4Unity.Instance.showGiftMachineIcon();
  }

  /// <summary>
  /// Same three-view scheme, for gun 13.
  /// </summary>
  public void giftSniperCallback()
  {
    int count = PlayerPrefs.GetInt("ADS_COUNT_GiftSniperIcon", 0);
    if (count < 2)
    {
      Adunion4Unity.Instance.Toast("Watch " + (2 - count) + " more video to unlock the Strong Sniper");
    }
    else if (count == 2)
    {
      SingletonMono<DataManager>.instance.AddNewGun(13);
      refreshGunUI();
      Adunion4Unity.Instance.Toast("Strong Sniper Unlocked!");
    }
    if (count < 3)
    {
      PlayerPrefs.SetInt("ADS_COUNT_GiftSniperIcon", count + 1);
    }
    Adunion4Unity.Instance.showGiftSniperIcon();
  }

  /// <summary>
  /// Uses the first ShopView found in the scene; when there is none, only a log line is written.
  /// </summary>
  private void refreshGunUI()
  {
    if (GameObject.FindObjectOfType<ShopView>())//refresh gun shop on final UI
    {
      GameObject.FindObjectOfType<ShopView>().Refresh();
    }
    else
    {
      Debug.Log("+++ ShopView Is Null!!!");
    }
  }
}
