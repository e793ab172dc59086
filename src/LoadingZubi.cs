/*
 * Loads scene index 9 asynchronously as soon as it starts.
 */
using UnityEngine;
using System.Collections;
public class LoadingZubi : MonoBehaviour
{
    IEnumerator Start()
    {

        AsyncOperation async = Application.LoadLevelAsync(9);

        yield return async;

    }
}
