using UnityEngine;
using System;

public enum DialogIndex
{
  MSGDIALOG,
  ONESHOTTIPDIALOG
}

public class MsgDialogParam
{
  public string msg;
  public Action cb;
}

public static class DialogManager
{
  //the open dialog; the player's OK on a MSGDIALOG calls its cb
  public static MsgDialogParam current;

  public static void Show(DialogIndex index, MsgDialogParam param)
  {
    Debug.Log("+++ Dialog " + index + ": " + param.msg);
    current = param;
  }
}
