/*
 * Sets the static isFocus1 flag and portrait orientation on Awake, then loads scene 0
 * asynchronously; yielding the operation keeps the coroutine running until loading finishes.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    bool focus;
    public static bool isFocus1;







    public adsUnity status { get; private set; }


    void Awake()
    {
        isFocus1 = true;
        Screen.orientation = ScreenOrientation.Portrait;
    }

    IEnumerator Start()
    {
        AsyncOperation async = Application.LoadLevelAsync(0);

        yield return async;
    }
}
