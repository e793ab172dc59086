/*
 * Locks builds, but not the editor, to portrait, and loads scenes by build index for UI calls.
 */
using UnityEngine;

public class MainScene : MonoBehaviour
{
    public void Awake()
    {
        if (Application.isEditor == false)
        {
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    public void LoadLevel(int id)
    {
        Application.LoadLevel(id);
    }
}
