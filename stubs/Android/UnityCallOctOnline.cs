// Plain stand-in for the Android ad SDK, a service that is not rebuilt here: it prints what the player
// would see, answers a watched video with "1" to the handler, and keeps the shown video icon for hit tests.
using System;
using com.unity3d.player;

namespace com.sdkcalloct
{
  public class UnityCallOctOnline
  {
    internal static string handleName;
    static int[] icon;

    public static void init(Activity activity)
    {
      Console.WriteLine("[ad SDK] init with " + activity);
    }

    public static void setHandleName(Activity activity, string name)
    {
      handleName = name;
    }

    public static void showFullAd(Activity activity, string type)
    {
      Console.WriteLine("[ad SDK] full-screen ad shown: " + type);
    }

    public static void showVideo(Activity activity, string type)
    {
      Console.WriteLine("[ad SDK] video shown: " + type);
      UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
    }

    public static void showVideoIcon(string img, string pos, int x, int y, int w, int h, bool animation)
    {
      Console.WriteLine("[ad SDK] video icon shown: " + img + " at " + x + "," + y + " " + w + "x" + h);
      icon = new[] { x, y, w, h };
    }

    public static void hiddenVideoIcon()
    {
      Console.WriteLine("[ad SDK] video icon hidden");
      icon = null;
    }

    public static bool checkVideoIconClick(float x, float y)
    {
      return icon != null && x >= icon[0] && x <= icon[0] + icon[2] && y >= icon[1] && y <= icon[1] + icon[3];
    }

    public static void toast(string text)
    {
      Console.WriteLine("[ad SDK] toast: " + text);
    }

    public static void showAlertDialog(string text)
    {
      Console.WriteLine("[ad SDK] alert dialog: " + text);
    }

    public static void showExitDialog(Activity activity, string text)
    {
      Console.WriteLine("[ad SDK] exit dialog: " + text);
    }

    public static void shareFb(Activity activity)
    {
      Console.WriteLine("[ad SDK] share dialog shown");
    }
  }
}
