/// <summary>
/// Scene-wide singleton behaviour owning a single PlayerProfileUI instance.
/// </summary>
public class MainUIControl : SingletonMono<MainUIControl>
{
  public PlayerProfileUI playerProfileUI = new PlayerProfileUI();
}
