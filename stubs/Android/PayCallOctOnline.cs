// Plain stand-in for the Android payment SDK, a billing service that is not rebuilt here: every charge
// is answered unpaid ("0,payid,payStr"); only a test may set paid.
using System;
using com.unity3d.player;

namespace paycom.payoctnew
{
  public class PayCallOctOnline
  {
    internal static bool paid;
    internal static string handleName;

    public static void onCreate(Activity activity)
    {
      Console.WriteLine("[pay SDK] created with " + activity);
    }

    public static void setHandleName(string name)
    {
      handleName = name;
    }

    public static void doCharge(int payid)
    {
      doCharge(payid, "");
    }

    public static void doCharge(int payid, string payStr)
    {
      Console.WriteLine("[pay SDK] charge " + payid + " " + payStr);
      UnityPlayer.UnitySendMessage(handleName, "handleResult", (paid ? "1," : "0,") + payid + "," + payStr);
    }
  }
}
