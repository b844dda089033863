namespace SolneTor
{
  /// <summary>
  /// The data of an item shown in an item display; being playable, the player can play it.
  /// </summary>
  public class ItemDisplayData : GlobalPlayer.PlayableItem
  {
  }
}
