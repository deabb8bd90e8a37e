/*
 * Holds one static list of gun records, added to by DataManager and read by ShopView.
 */
using System.Collections.Generic;

public class GunCrafRecord
{
  public int detail_id;
}

public class ConfigGunCraf
{
  //the guns the player owns
  public List<GunCrafRecord> records = new List<GunCrafRecord>();
}

public static class ConfigManager
{
  public static ConfigGunCraf configGunCraf = new ConfigGunCraf();
}
