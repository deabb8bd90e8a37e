/*
 * Logs the DataManager singleton's cash and gold, creating the singleton if absent.
 */
using UnityEngine;

public class PlayerProfileUI
{
  public void LoadData()
  {
    DataManager data = SingletonMono<DataManager>.instance;
    Debug.Log("+++ Profile: cash " + data.cash + " gold " + data.gold);
  }
}
