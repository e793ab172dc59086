/*
 * Loads scene index 8 asynchronously as soon as it starts.
 */
using UnityEngine;
using System.Collections;

public class LoadingMake : MonoBehaviour
{

    IEnumerator Start()
    {
        AsyncOperation async = Application.LoadLevelAsync(8);

        yield return async;
    }
}
