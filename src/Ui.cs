using UnityEngine;

/// <summary>
/// Sits on a UI panel such as the coin shop: opening it sets OpenPanel, and Escape then clears the
/// flag instead of pausing.
/// </summary>
public class Ui : MonoBehaviour
{
	public static bool OpenPanel;

	void OnEnable()
	{
		OpenPanel = true;
	}
}
