/// <summary>
/// Whether the mini-game panel is open (Escape does not pause while it is) and which mini-game it
/// last opened; RoomManager.Exit clears both.
/// </summary>
public static class MiniGames
{
	public static bool OpenMiniPanel;
	public static int OpenMini;
}
