/*
 * Loads scene index 0 asynchronously as soon as it starts.
 */
using UnityEngine;
using System.Collections;

public class Loading1 : MonoBehaviour {
    IEnumerator Start ()
    {
        AsyncOperation async = Application.LoadLevelAsync(0);

        yield return async;
    }
}
