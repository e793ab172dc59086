using UnityEngine;

/// <summary>
/// Sits on the mini-game panel: whether the panel is open (Escape does not pause while it is) and
/// which mini-game it last opened. Opening the panel sets OpenMiniPanel; RoomManager.Exit clears both.
/// </summary>
public class MiniGames : MonoBehaviour
{
	public static bool OpenMiniPanel;
	public static int OpenMini;

	void OnEnable()
	{
		OpenMiniPanel = true;
	}
}
