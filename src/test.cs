/*
 * Loads scenes by build index: 6 for OpenTest, 1 for LoadTest.
 */
using UnityEngine;

public class test : MonoBehaviour
{

    public void OpenTest()
    {
        Application.LoadLevel(6);
    }
    public void LoadTest()
    {
        Application.LoadLevel(1);
    }


}
