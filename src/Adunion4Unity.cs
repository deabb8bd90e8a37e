/*
 * Wraps the Android ad and payment Java classes in a lazily created singleton that the game calls
 * for ads, payments, toasts and video-reward icons. The first use of Instance runs Init. Init
 * binds the Java classes and the current activity, initialises both native sides, and creates the
 * two receiver GameObjects. It passes their names to Java as handle names and adds AdVedioCallBack
 * and AdPayCallback to them. isShowVideoIcon controls whether taps are checked, and curIconName
 * tells AdVedioCallBack which reward a tap means. Gift icons show progress images picked from
 * per-gun arrays by a view count kept in PlayerPrefs.
 */
using UnityEngine;
using System;

public class Adunion4Unity
{
  readonly string AndroidAdClassName = "com.sdkcalloct.UnityCallOctOnline";
  readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
  readonly string AndroidPayClassName = "paycom.payoctnew.PayCallOctOnline";


  private static Adunion4Unity mInstance;

  private AndroidJavaClass mAndroidAdClass;
  private AndroidJavaClass mAndroidPayClass;

  private AndroidJavaObject mActivity;
  private AndroidJavaObject mWindow;

  internal bool isDebug = false;
  internal string debugPayStr = "";

  private bool isShowVideoIcon = false;
  public string curIconName = "";

  //randomGunIcon
  private string[] iconNamesSpecial = {
    "freeDeadShotIcon10",
    "freeDeadShotIcon9",
    "freeDeadShotIcon8",
    "freeDeadShotIcon7",
    "freeDeadShotIcon6",
    "freeDeadShotIcon5",
    "freeDeadShotIcon4",
    "freeDeadShotIcon3",
    "freeDeadShotIcon2",
    "freeDeadShotIcon1"
	};

  /// <summary>
  /// Each gift array holds one image per view still needed: element i shows when the stored count
  /// is i, so the array length equals the number of views needed to unlock.
  /// </summary>
  private string[] iconNameAssault = {
    "freeAssultIcon3",
    "freeAssultIcon2",
    "freeAssultIcon1"
	};

  private string[] iconNameMachine = {
    "freeMachineIcon5",
    "freeMachineIcon4",
    "freeMachineIcon3",
    "freeMachineIcon2",
    "freeMachineIcon1"
	};
  private string[] iconNameSniper = {
    "freeSniperIcon3",
    "freeSniperIcon2",
    "freeSniperIcon1"
	};

  private string[] iconNameGhostSniper = {
    "freeGSIcon5",
    "freeGSIcon4",
    "freeGSIcon3",
    "freeGSIcon2",
    "freeGSIcon1"
	};

  /// <summary>
  /// The screen rectangle and animation flag shared by every gift icon, passed through to the Java
  /// showVideoIcon call.
  /// </summary>
  private int WeaponX = 65;
  private int WeaponY = 73;
  private int WeaponW = 280;
  private int WeaponH = 156;
  private bool WeaponIsAni = true;


  public static Adunion4Unity Instance
  {
    get
    {
      // The first access builds and initialises the wrapper, and later calls return the same
      // object.
      if (mInstance == null)
      {
        mInstance = new Adunion4Unity();
        mInstance.Init();
      }

      return mInstance;
    }
  }

  private void Init()
  {

    if (null == mAndroidAdClass)
    {
      mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
    }

    if (null == mAndroidPayClass)
    {
      mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
    }


    if (null == mActivity)
    {
      // The using block disposes the UnityPlayer class handle but keeps the activity reference it
      // returned.
      using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
      {
        mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
      }
    }

    if(mAndroidAdClass != null && mActivity != null)
		{
      mAndroidAdClass.CallStatic("init", mActivity);
    }

    if (mAndroidPayClass != null && mActivity != null)
    {
      mAndroidPayClass.CallStatic("onCreate", mActivity);
    }

    if (null == mWindow && null != mActivity)
    {
      mWindow = mActivity.Call<AndroidJavaObject>("getWindow");
    }


    //初始化对广告消息进行监听



    var adsReceiver = new GameObject();
    // The object is named before SetHandleName, so Java receives the name of the object that
    // carries AdVedioCallBack; that component's Awake sets AdVedioCallBack.Instance when it is
    // added.
    adsReceiver.name = "AdVedioCallBack";
    SetHandleName(adsReceiver.name);//发送广告消息通知
    adsReceiver.AddComponent<AdVedioCallBack>();

    //初始化对支付消息进行监听
    var payReceiver = new GameObject();
    payReceiver.name = "PayCallback";

    if (mAndroidPayClass != null)
    {
      // Neither receiver object has a parent, and both survive scene loads through
      // DontDestroyOnLoad in their Awake methods.
      mAndroidPayClass.CallStatic("setHandleName", payReceiver.name);
    }



    payReceiver.AddComponent<AdPayCallback>();
  }


  private void SetHandleName(string name)
  {
    mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
  }

  public void ShowBanner(string position)
  {

  }

  public void CloseBanner()
  {
    Debug.Log("+++ Close banner For init");
  }

  public void FbShare()
  {
    Debug.Log("+++ Share To Fb");
    mAndroidAdClass.CallStatic("shareFb", mActivity);
  }

  public void SetAdFree()
  {
    Debug.Log("+++ Ads is free now");
    PlayerPrefs.SetInt("IS_ADS_FREE", 1);
  }

  public void AndroidFullAd(string type)
  {
    // The ad-free flag written by SetAdFree persists in PlayerPrefs and suppresses only these
    // full-screen ads; ShowVideoAd does not check it.
    if (PlayerPrefs.GetInt("IS_ADS_FREE", 0) == 1)
    {
      Debug.Log("+++ FullAd: " + type + " is Free");
    }
    else
    {
      Debug.Log("+++ ShowFullScreenAd: " + type);
      mAndroidAdClass.CallStatic("showFullAd", mActivity, type);
    }
  }
  /**
   * 播放完整视屏方法
   */
  public void ShowFullScreenAd(string type)
  {

    // This goes through AdVedioCallBack's coroutine, so the ad appears about 0.2 seconds later
    // rather than at once.
    AdVedioCallBack.Instance.showDelayFull(type);


  }

  public void ShowVideoAd(string type)
  {
    // In debug mode no video is requested, and AdVedioCallBack.SetCallback grants the reward
    // itself.
    if (isDebug)
    {
      Debug.Log("+++ [Debug]ShowVideoAd");
    }
    else
    {
      Debug.Log("+++ ShowVideoAd: " + type);
      mAndroidAdClass.CallStatic("showVideo", mActivity, type);
    }

  }

  /**
   * 退出应该
   */
  public void ExitGame()
  {
    if (mAndroidAdClass != null)
    {
      Debug.Log("+++ ExitGame: ");
      mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");

    }
  }


  /**
* 支付 不带支付信息
*/
  public void Pay(int payid)
  {

    if (mAndroidPayClass != null)
    {
      Debug.Log("+++ pay id: " + payid);
      mAndroidPayClass.CallStatic("doCharge", payid);

    }
  }

  /**
   * 支付 携带支付信息
   */
  public void Pay(int payid, string payStr)
  {

    if (mAndroidPayClass != null)
    {

      Debug.Log("+++ pay id: " + payid);
      // The string is kept so AdPayCallback.SetCallback can parse it as the paid id in debug mode;
      // a non-numeric payStr then makes int.Parse throw.
      debugPayStr = payStr;
      mAndroidPayClass.CallStatic("doCharge", payid, payStr);
    }


  }

  /**
   * 安卓Toast
   */
  public void ShowToast(string s)
  {
    Debug.Log("+++Show Tosat：" + s);
    mAndroidAdClass.CallStatic("toast", s);
  }

  /// <summary>
  /// 得到服务器时间
  /// </summary>
  /// <returns>The fake server time.</returns>
  public long getFakeServerTime()
  {
    // Returns whole seconds since the Unix epoch from the device's UTC clock, truncated by integer
    // division; no server is contacted.
    DateTime epoch = new DateTime(1970, 1, 1);
    TimeSpan sinceEpoch = DateTime.UtcNow - epoch;
    return sinceEpoch.Ticks / TimeSpan.TicksPerSecond;
  }



  public void Toast(string msg)
  {
    Debug.Log("+++ Show Toast:" + msg);
    // ShowToast and Toast call different Java methods, "toast" and "showAlertDialog".
    mAndroidAdClass.CallStatic("showAlertDialog", msg);
  }


  public void ShowVideoRewardDlg(int gold)
  {
    var msg = string.Format("Congratulations! Get a double rewards, Gold: {0}", gold);
    Toast(msg);
  }

  public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
  {
    // curIconName takes the image name here, and showGiftVideoIcon overwrites it with the base
    // name right after.
    isShowVideoIcon = true;
    curIconName = imgName;
    mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
  }

  public void HiddenVideoIcon()
  {
    isShowVideoIcon = false;
    curIconName = "";
    mAndroidAdClass.CallStatic("hiddenVideoIcon");
  }

  public void ShowVideoIcon()
  {
    ShowVideoIcon("doublereward_icon", "14", 70, 30, 226, 165, true);
  }


  //点击屏幕位置是否在视频ICON范围
  public bool CheckInVideoIconArea()
  {
    // hideIconTemp clears this flag but keeps curIconName, so taps are ignored until
    // showGiftIconAfterHidden restores the icon.
    if (!isShowVideoIcon) return false;

    // Only the first touch, in the frame it begins, counts; the Java side decides whether its
    // screen position hits the icon.
    if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
    {
      float x = Input.GetTouch(0).position.x;
      float y = Input.GetTouch(0).position.y;
      bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
      Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
      return flag;

    }
    else
    {
      return false;
    }
  }

  //点击不是视频ICON范围
  public bool CheckInNotVideoIconArea()
  {

    // An empty name counts as a tap outside on every frame, touch or not; with a name set, only a
    // new first touch that misses the icon returns true.
    if (curIconName == "") return true;

    if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
    {
      float x = Input.GetTouch(0).position.x;
      float y = Input.GetTouch(0).position.y;

      bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
      Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
      return !flag;

    }
    else
    {
      return false;
    }
  }


  public string dealText(string stringIn)
  {
    // The text passes through unchanged, and only the log shows it.
    string echoString = stringIn;
    Debug.Log("+++ StringIn== " + stringIn + " ---StringOut== " + echoString);
    return echoString;
  }



  /**
        **打印Go下子对象名字
        **/
  public void LogGOsChildsName(GameObject go)
  {

    // GetComponentsInChildren includes go's own Transform and, by default, skips inactive
    // children.
    Transform[] list = go.GetComponentsInChildren<Transform>();

    string message = "+++ GameObject " + go.name + " has childs as follow: ";

    foreach (Transform item in list)
    {
      message = message + "\n" + item.name;
    }
    Debug.Log(message);
  }

  /**
   **隐藏对象下指定名字的子对象
   **/
  public void HideChildeByName(GameObject go, string[] names)
  {

    Transform[] list = go.GetComponentsInChildren<Transform>();

    string message = "+++ GameObject " + go.name + " has childs as follow: ";

    // Every matching Transform is deactivated, go itself included; the array was taken beforehand,
    // so deactivating does not change what the loop visits.
    foreach (Transform item in list)
    {
      for (int i = 0; i < names.Length; i++)
      {
        if (names[i] == item.name)
        {
          item.gameObject.SetActive(false);
          Debug.Log("+++ child [" + item.name + "] has been deactivated");
        }
      }
      message = message + "\n" + item.name;
    }
    Debug.Log(message);
  }


  /// <summary>
  /// Logs the gameObject component type names.
  /// </summary>
  /// <param name="go">Go.</param>
  public void LogComponetsName(GameObject go)
  {

    Component[] list = go.GetComponents<Component>();

    string message = "+++ GameObject " + go.name + " has components as follow: ";

    foreach (var item in list)
    {
      message = message + "\n" + item.GetType();
    }
    Debug.Log(message);
  }

  public void plusLog(object obj)
  {
    Debug.Log("+++ " + obj);
  }


  public void showGiftVideoIcon(string baseName, string[] iconNames, bool isGiftOwned, int x, int y, int w, int h, bool isAni)
  {
    string pos = "19";
    if (isGiftOwned)
    {
      // Owning the gun forces the count to the array length, which hides the icon below.
      PlayerPrefs.SetInt("ADS_COUNT_" + baseName, iconNames.Length);
    }
    int count = PlayerPrefs.GetInt("ADS_COUNT_" + baseName, 0);

    for (int i = 0; i < iconNames.Length; i++)
    {

      // With count 2, the five-entry GhostSniper array shows its third image; a count above the
      // length matches nothing and leaves the icon state as it was.
      if (count == i)
      {
        ShowVideoIcon(iconNames[i], pos, x, y, w, h, isAni);
        // Replaces the image name with baseName so AdVedioCallBack.Update and
        // showGiftIconAfterHidden can tell which gift is shown.
        curIconName = baseName;
      }

    }
    if (count == iconNames.Length)
    {
      HiddenVideoIcon();
    }

  }

  private bool CheckGunOwned(int gunId)
  {
    // A gun counts as owned when some record in configGunCraf has detail_id equal to gunId; an
    // empty list gives false.
    for (int i = 0; i < ConfigManager.configGunCraf.records.Count; i++)
    {
      if (ConfigManager.configGunCraf.records[i].detail_id == gunId)
      {
        return true;
      }
    }
    return false;
  }


  public void showAddCashIcon()
  {

    ShowVideoIcon("Add600CashIcon", "18", 80, 30, 220, 112, true);
  }

  public void showX4RewardIcon()
  {
    ShowVideoIcon("VictoryX4Icon", "14", 50, 40, 558, 440, false);
  }

  public void showGiftSpecialIcon()
  {
    showGiftVideoIcon("GiftSpecialIcon", iconNamesSpecial, CheckGunOwned(28), WeaponX, WeaponY, WeaponW, WeaponH, WeaponIsAni);
  }

  public void showGiftAssultIcon()
  {
    showGiftVideoIcon("GiftAssultIcon", iconNameAssault, CheckGunOwned(2), WeaponX, WeaponY, WeaponW, WeaponH, WeaponIsAni);
  }

  public void showGiftGhostSniperIcon()
  {
    showGiftVideoIcon("GiftGhostSniperIcon", iconNameGhostSniper, CheckGunOwned(21), WeaponX, WeaponY, WeaponW, WeaponH, WeaponIsAni);
  }

  public void showGiftMachineIcon()
  {
    showGiftVideoIcon("GiftMachineIcon", iconNameMachine, CheckGunOwned(9), WeaponX, WeaponY, WeaponW, WeaponH, WeaponIsAni);
  }

  public void showGiftSniperIcon()
  {
    showGiftVideoIcon("GiftSniperIcon", iconNameSniper, CheckGunOwned(13), WeaponX, WeaponY, WeaponW, WeaponH, WeaponIsAni);
  }

  public void hideIconTemp()
  {
    isShowVideoIcon = false;
    mAndroidAdClass.CallStatic("hiddenVideoIcon");
  }

  public void showGiftIconAfterHidden()
  {
    // Re-shows the icon named by curIconName after hideIconTemp; VictoryX4Icon and an empty name
    // fall to the default, which clears the name.
    switch (curIconName)
    {
      case "GiftSpecialIcon":
        showGiftSpecialIcon();
        break;
      case "GiftAssultIcon":
        showGiftAssultIcon();
        break;
      case "GiftMachineIcon":
        showGiftMachineIcon();
        break;

      case "GiftSniperIcon":
        showGiftSniperIcon();
        break;
      case "GiftGhostSniperIcon":
        showGiftGhostSniperIcon();
        break;
      case "Add600CashIcon":
        showAddCashIcon();
        break;
      default:
        HiddenVideoIcon();
        break;
    }

  }

  public void showlackCashDialog()
  {
    var param = new MsgDialogParam();
    param.msg = "Watch a video to get 600 cash";
    // This is passed to the dialog as cb. When invoked, it requests video "18" and registers a
    // one-shot 600-cash reward that also reloads the profile panel.
    param.cb = () =>
    {
      Instance.ShowVideoAd("18");
      AdVedioCallBack.Instance.SetCallback(() =>
      {
        SingletonMono<DataManager>.instance.AddMoney(600, 0);
        SingletonMono<MainUIControl>.instance.playerProfileUI.LoadData();
      });
    };
    DialogManager.Show(DialogIndex.MSGDIALOG, param);
  }
  public void showlackGoldDialog()
  {
    var param = new MsgDialogParam();
    param.msg = "Watch a video to get 5 golds";
    // Same flow as showlackCashDialog, granting 5 gold through AddMoney's second argument.
    param.cb = () =>
    {
      Instance.ShowVideoAd("18");
      AdVedioCallBack.Instance.SetCallback(() =>
      {
        SingletonMono<DataManager>.instance.AddMoney(0, 5);
        SingletonMono<MainUIControl>.instance.playerProfileUI.LoadData();
      });
    };
    DialogManager.Show(DialogIndex.MSGDIALOG, param);
  }
}
