/// <summary>
/// The player, as GameManager.player holds it. No screen reads anything of it yet.
/// </summary>
public class Player {
}
