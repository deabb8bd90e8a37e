/*
 * Adds to the singleton's cash and gold and logs both totals; AddNewGun appends to the shared gun
 * list without checking for duplicates.
 */
using UnityEngine;

public class DataManager : SingletonMono<DataManager>
{
  public int cash = 0;
  public int gold = 0;

  public void AddMoney(int cash, int gold)
  {
    this.cash += cash;
    this.gold += gold;
    Debug.Log("+++ Money: cash " + this.cash + " gold " + this.gold);
  }

  public void AddNewGun(int gunId)
  {
    ConfigManager.configGunCraf.records.Add(new GunCrafRecord { detail_id = gunId });
  }
}
