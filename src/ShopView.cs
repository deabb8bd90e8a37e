/*
 * Logs the detail_id of every gun in the shared records list, in list order.
 */
using UnityEngine;

public class ShopView : MonoBehaviour
{
  public void Refresh()
  {
    string guns = "+++ ShopView owned guns:";
    foreach (GunCrafRecord record in ConfigManager.configGunCraf.records)
    {
      guns = guns + " " + record.detail_id;
    }
    Debug.Log(guns);
  }
}
