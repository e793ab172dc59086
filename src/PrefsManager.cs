/*
 * Stores true/false preferences in Unity's PlayerPrefs as the integers 1 and 0, and writes
 * PlayerPrefs to disk when the application loses focus or when SavePrefs is called. Startup only
 * marks the manager as started and loads nothing.
 */
using UnityEngine;

public class PrefsManager : MonoBehaviour, IGameManager
{
    public ManagerStatus status { get; private set; }

    private int _canQuit;

    private const int StorageFalse = 0;
    private const int StorageTrue = 1;

    public void Startup()
    {
        status = ManagerStatus.Started;
    }

    // Other systems can call OnApplicationFocus when they need the data preserved
    public void OnApplicationFocus(bool focus)
    {
        // Saving happens only when focus is lost; gaining focus does nothing.
        if (!focus)
        {
            PlayerPrefs.Save();
        }
    }

    // Methods for manupulating the preferences
    public static void SetBool(string key, bool value)
    {
        int newBool = (value == true) ? StorageTrue : StorageFalse;
        PlayerPrefs.SetInt(key, newBool);
    }

    public static bool GetBool(string key)
    {
        int myBool = PlayerPrefs.GetInt(key);
        // Only a stored 1 reads as true, so any other integer, such as 2, reads as false. A
        // missing key gives GetInt's default of 0, which reads as false.
        return (myBool == StorageTrue) ? true : false;
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        int defaultInt = (defaultValue == true) ? StorageTrue : StorageFalse;
        int myBool = PlayerPrefs.GetInt(key, defaultInt);
        // The default is turned into 1 or 0 first, so a missing key returns defaultValue
        // unchanged.
        return (myBool == StorageTrue) ? true : false;
    }

    public void SavePrefs()
    {
        PlayerPrefs.Save();
    }
}
