/*
 * Checks the ad and payment jobs by what they print and change. All tests share the static scene,
 * PlayerPrefs and SDK fields, so parallel runs are off. For the same reason the constructor hides
 * the icon, stops the pause timer and runs a one-second frame, which delivers any answers still
 * queued. An SDK answer reaches its receiver only on the Engine.Frame after the call that queued
 * it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs, driven as the host drives them: Adunion4Unity.Instance, Engine.Frame with
// taps, and the SDKs' answers coming back through UnitySendMessage.
public class JobTests
{
  readonly Adunion4Unity ads = Adunion4Unity.Instance;

  public JobTests()
  {
    ads.HiddenVideoIcon();
    AdVedioCallBack.Instance.stopPauseTimer();
    Engine.Frame(1f);
  }

  // What the steps printed: the log, the dialogs, and what the SDKs showed the player.
  static string Run(Action steps)
  {
    TextWriter console = Console.Out;
    StringWriter output = new StringWriter();
    Console.SetOut(output);
    try
    {
      steps();
    }
    finally
    {
      // Puts the real console back even when a step throws, so later tests still print normally.
      Console.SetOut(console);
    }
    return output.ToString();
  }

  static Touch Tap(float x, float y)
  {
    return new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) };
  }

  static int Cash
  {
    get { return SingletonMono<DataManager>.instance.cash; }
  }

  [Fact]
  public void StartMakesTheReceiversAndNamesThemToTheSdks()
  {
    // Start-up is expected to have named both receivers to the SDKs, since their answers are
    // addressed by these names.
    Assert.Equal("AdVedioCallBack", com.sdkcalloct.UnityCallOctOnline.handleName);
    Assert.Equal("PayCallback", paycom.payoctnew.PayCallOctOnline.handleName);
    Assert.Same(AdVedioCallBack.Instance, GameObject.FindObjectOfType<AdVedioCallBack>());
    Assert.Equal("PayCallback", AdPayCallback.Instance.name);
  }

  [Fact]
  public void FullScreenAdIsShownAfterItsDelay()
  {
    PlayerPrefs.SetInt("IS_ADS_FREE", 0);
    // 0.15 s falls short of the ad's delay and 0.1 s more passes it; showDelayOver alone is
    // expected to bring ad type 12 within 0.25 s.
    string early = Run(() => { ads.ShowFullScreenAd("3"); Engine.Frame(0.15f); });
    string late = Run(() => Engine.Frame(0.1f));
    string over = Run(() => { AdVedioCallBack.Instance.showDelayOver(); Engine.Frame(0.25f); });
    Assert.DoesNotContain("full-screen ad shown", early);
    Assert.Contains("full-screen ad shown: 3", late);
    Assert.Contains("full-screen ad shown: 12", over);
  }

  [Fact]
  public void NoFullScreenAdOnceAdsAreFree()
  {
    ads.SetAdFree();
    string output = Run(() => { ads.ShowFullScreenAd("3"); Engine.Frame(0.25f); });
    // Clears the flag before asserting, because PlayerPrefs lasts the whole run and later tests
    // expect ads.
    PlayerPrefs.SetInt("IS_ADS_FREE", 0);
    Assert.DoesNotContain("full-screen ad shown", output);
  }

  [Fact]
  public void PauseAdAfterFiveSecondsWithoutTouchRestartedByATouchCancelledByStop()
  {
    PlayerPrefs.SetInt("IS_ADS_FREE", 0);
    AdVedioCallBack.Instance.stratPauseTimer();
    // The tap lands in the frame ending at 4 s, so the next 4 s stay under five untouched seconds.
    // The 2 s frame after that reaches 6 s without touch, and ad type 11 is expected.
    string touched = Run(() => { Engine.Frame(4f, Tap(1, 1)); Engine.Frame(4f); });
    string idle = Run(() => Engine.Frame(2f));
    AdVedioCallBack.Instance.stratPauseTimer();
    AdVedioCallBack.Instance.stopPauseTimer();
    string stopped = Run(() => Engine.Frame(6f));
    Assert.DoesNotContain("full-screen ad shown", touched);
    Assert.Contains("full-screen ad shown: 11", idle);
    Assert.DoesNotContain("full-screen ad shown", stopped);
  }

  [Fact]
  public void WatchedVideoRunsTheCallbackOnce()
  {
    int runs = 0;
    string output = Run(() => ads.ShowVideoAd("7"));
    // The SDK's "1" waits for the frame below, so a callback set after ShowVideoAd still runs; a
    // second "1" must not run it again.
    AdVedioCallBack.Instance.SetCallback(() => runs++);
    Engine.Frame(0.1f);
    Assert.Equal(1, runs);
    AdVedioCallBack.Instance.handleResult("1");
    Assert.Equal(1, runs);
    Assert.Contains("video shown: 7", output);
  }

  [Fact]
  public void EmptyOrOtherVideoResultsRunNothing()
  {
    int runs = 0;
    AdVedioCallBack.Instance.SetCallback(() => runs++);
    AdVedioCallBack.Instance.handleResult("");
    AdVedioCallBack.Instance.handleResult("0");
    Assert.Equal(0, runs);
  }

  [Fact]
  public void VideoIconTellsATapInsideFromOneBeside()
  {
    ads.ShowVideoIcon();
    // A 0 s frame only sets the touch: (100,100) is expected inside the icon, (10,10) outside, and
    // nothing inside once it is hidden.
    Engine.Frame(0f, Tap(100, 100));
    Assert.True(ads.CheckInVideoIconArea());
    Assert.False(ads.CheckInNotVideoIconArea());
    Engine.Frame(0f, Tap(10, 10));
    Assert.False(ads.CheckInVideoIconArea());
    Assert.True(ads.CheckInNotVideoIconArea());
    ads.HiddenVideoIcon();
    Engine.Frame(0f, Tap(100, 100));
    Assert.False(ads.CheckInVideoIconArea());
  }

  [Fact]
  public void IconHiddenForAWhileIsShownAgain()
  {
    ads.showAddCashIcon();
    ads.hideIconTemp();
    // While hidden, a tap at the add-cash icon's place starts no video; showGiftIconAfterHidden is
    // expected to bring back video 18.
    string hidden = Run(() => Engine.Frame(0f, Tap(150, 80)));
    ads.showGiftIconAfterHidden();
    string shown = Run(() => Engine.Frame(0f, Tap(150, 80)));
    Assert.DoesNotContain("video shown", hidden);
    Assert.Contains("video shown: 18", shown);
  }

  [Fact]
  public void TapOnTheAddCashIconPaysOutAfterTheVideo()
  {
    int before = Cash;
    ads.showAddCashIcon();
    // The tap at (10,10) misses, and the next frame delivers nothing, so cash stays put; the tap
    // at (150,80) starts video 18 and the following frame adds 600.
    Engine.Frame(0f, Tap(10, 10));
    Engine.Frame(0f);
    Assert.Equal(before, Cash);
    string tapped = Run(() => Engine.Frame(0f, Tap(150, 80)));
    string answered = Run(() => Engine.Frame(0f));
    Assert.Contains("video shown: 18", tapped);
    Assert.Equal(before + 600, Cash);
    Assert.Contains("You got 600 cash from video.", answered);
  }

  [Fact]
  public void VictoryX4IconPaysThreeMoreTimesTheVictoryCash()
  {
    int before = Cash;
    // With 100 victory cash the x4 reward pays 3 × 100 = 300 more, reported as 400 in all, and the
    // icon is cleared.
    AdVedioCallBack.Instance.victoryCash = 100;
    ads.showX4RewardIcon();
    string tapped = Run(() => Engine.Frame(0f, Tap(300, 300)));
    string answered = Run(() => Engine.Frame(0f));
    Assert.Contains("video shown: 15", tapped);
    Assert.Equal(before + 300, Cash);
    Assert.Contains("You got 400 Total.", answered);
    Assert.Equal("", ads.curIconName);
  }

  [Fact]
  public void TapBesideTheVictoryX4IconHidesIt()
  {
    int before = Cash;
    ads.showX4RewardIcon();
    Engine.Frame(0f, Tap(700, 600));
    Engine.Frame(0f);
    Assert.Equal("", ads.curIconName);
    Assert.Equal(before, Cash);
  }

  [Fact]
  public void ThirdSniperVideoUnlocksTheGunAndHidesItsIcon()
  {
    new GameObject("Shop").AddComponent<ShopView>();
    // Removes gun 13 and zeroes its count so the run starts locked whatever earlier tests did.
    ConfigManager.configGunCraf.records.RemoveAll(r => r.detail_id == 13);
    PlayerPrefs.SetInt("ADS_COUNT_GiftSniperIcon", 0);
    ads.showGiftSniperIcon();
    string output = "";
    for (int i = 0; i < 3; i++)
    {
      // Each round, a tap then a frame for the answer, adds one to the count: rounds 1 and 2
      // report 2 and 1 videos left, and round 3 adds gun 13 and clears the icon.
      output += Run(() => { Engine.Frame(0f, Tap(100, 100)); Engine.Frame(0f); });
      Assert.Equal(i + 1, PlayerPrefs.GetInt("ADS_COUNT_GiftSniperIcon", 0));
    }
    Assert.Contains("Watch 2 more video to unlock the Strong Sniper", output);
    Assert.Contains("Watch 1 more video to unlock the Strong Sniper", output);
    Assert.Contains("ShopView owned guns: 13", output);
    Assert.Contains("Strong Sniper Unlocked!", output);
    Assert.Equal("", ads.curIconName);

    // A further callback after unlocking must print nothing, keep the count at 3 and not add gun
    // 13 twice.
    string after = Run(() => AdVedioCallBack.Instance.giftSniperCallback());
    Assert.DoesNotContain("Strong Sniper", after);
    Assert.Equal(3, PlayerPrefs.GetInt("ADS_COUNT_GiftSniperIcon", 0));
    Assert.Single(ConfigManager.configGunCraf.records, r => r.detail_id == 13);
  }

  [Fact]
  public void GiftIconOfAnOwnedGunStaysHidden()
  {
    // Owning gun 2 beforehand is expected to keep its icon hidden and set its count straight to 3.
    SingletonMono<DataManager>.instance.AddNewGun(2);
    PlayerPrefs.SetInt("ADS_COUNT_GiftAssultIcon", 0);
    ads.showGiftAssultIcon();
    Assert.Equal("", ads.curIconName);
    Assert.Equal(3, PlayerPrefs.GetInt("ADS_COUNT_GiftAssultIcon", 0));
  }

  [Fact]
  public void LackCashAndGoldDialogsPayOutAfterTheVideo()
  {
    DataManager data = SingletonMono<DataManager>.instance;
    int cash = data.cash, gold = data.gold;
    ads.showlackCashDialog();
    // Calls the dialog's OK directly; the video's answer comes next frame, +600 cash for lack-cash
    // and +5 gold for lack-gold.
    DialogManager.current.cb();
    Engine.Frame(0f);
    ads.showlackGoldDialog();
    DialogManager.current.cb();
    string output = Run(() => Engine.Frame(0f));
    Assert.Equal(cash + 600, data.cash);
    Assert.Equal(gold + 5, data.gold);
    Assert.Contains("Profile: cash " + (cash + 600) + " gold " + (gold + 5), output);
  }

  [Fact]
  public void PaymentRunsTheCallbackOnlyWhenPaidAndOnce()
  {
    int paidRuns = 0, paidId = 0;
    AdPayCallback.Instance.SetCallback(id => { paidRuns++; paidId = id; });
    // Unpaid, the charge of 7 runs nothing; once paid, only the first answer, id 3, runs the
    // callback, and the later 7 does not.
    ads.Pay(7, "gems");
    Engine.Frame(0f);
    Assert.Equal(0, paidRuns);

    paycom.payoctnew.PayCallOctOnline.paid = true;
    try
    {
      ads.Pay(3);
      Engine.Frame(0f);
      ads.Pay(7, "gems");
      Engine.Frame(0f);
    }
    finally
    {
      // Resets the SDK's static paid flag even on failure, since later tests expect unpaid
      // answers.
      paycom.payoctnew.PayCallOctOnline.paid = false;
    }
    Assert.Equal(1, paidRuns);
    Assert.Equal(3, paidId);
  }

  [Fact]
  public void MessagesReachThePlayer()
  {
    string output = Run(() => { ads.ShowToast("hello"); ads.Toast("note"); ads.ShowVideoRewardDlg(50); });
    Assert.Contains("toast: hello", output);
    Assert.Contains("alert dialog: note", output);
    Assert.Contains("alert dialog: Congratulations! Get a double rewards, Gold: 50", output);
  }

  [Fact]
  public void ShareAndExit()
  {
    string output = Run(() => { ads.FbShare(); ads.ExitGame(); });
    Assert.Contains("share dialog shown", output);
    Assert.Contains("exit dialog: Are you sure exit game?", output);
  }

  [Fact]
  public void ServerTimeIsThisMachinesClockInSeconds()
  {
    long expected = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    // One second before and two after the earlier reading allow for a clock tick between the
    // reads.
    Assert.InRange(ads.getFakeServerTime(), expected - 1, expected + 2);
  }

  [Fact]
  public void GameObjectHelpers()
  {
    GameObject root = new GameObject("root");
    GameObject child = new GameObject("child");
    GameObject leaf = new GameObject("leaf");
    child.transform.SetParent(root.transform);
    leaf.transform.SetParent(child.transform);
    root.AddComponent<ShopView>();
    string output = Run(() => { ads.LogGOsChildsName(root); ads.LogComponetsName(root); ads.plusLog(42); });
    ads.HideChildeByName(root, new[] { "leaf" });
    // Names are expected depth first from the root, one per line, then the root's components in
    // the order added: Transform first, then ShopView.
    Assert.Contains("root\nchild\nleaf", output);
    Assert.Contains("UnityEngine.Transform\nShopView", output);
    Assert.Contains("+++ 42", output);
    Assert.False(leaf.activeSelf);
    Assert.True(child.activeSelf);
    Assert.Equal("text", ads.dealText("text"));
  }
}
