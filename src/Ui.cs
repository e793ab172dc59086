/// <summary>
/// Whether a UI panel such as the coin shop is open; Escape then closes it instead of pausing.
/// </summary>
public static class Ui
{
	public static bool OpenPanel;
}
