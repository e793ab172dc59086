/*
 * Loads translated UI strings from a text resource into a static table and hands them out by key.
 * SetLanguage and LoadLanguage parse Languages/<name> from Resources into textTable, then
 * re-enable the parent of every active tx_LOC so each one rereads its text. GetText falls back to
 * the key itself when no translation exists. Two singletons coexist: Instance1 is claimed in Awake
 * by the first scene object, while Instance lazily builds a _LNG GameObject on demand.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextManager : MonoBehaviour {
    static private TextManager instance;
    /// <summary>
    /// Shared by all instances; it stays null until a language loads, and each successful load
    /// clears and refills it.
    /// </summary>
    static Hashtable textTable = null;
    
    public static TextManager Instance1;

    TextManager () {}

    private static string tmpJez;

    void Awake() 
    {    
        if (Instance1 == null)
        {
            Instance1 = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (Instance1 != this)
        {
            Destroy(this.gameObject);
            return;
        }
    }

    public void SetLanguage(string lang)
    {
        tmpJez = "set-" + lang;
        // If local_en is also missing, the table loaded before is left as it was.
        if (!LoadLanguage(lang))
        {
            LoadLanguage("local_en");
        }
    }

    static TextManager Instance {
        get {
            // Adding the component runs its Awake at once, so a new _LNG object may claim
            // Instance1 when none exists yet.
            if (instance == null) {
                var obj = new GameObject("_LNG");
                instance = (TextManager)obj.AddComponent(typeof(TextManager));
            }
            return instance;
        }
    }

    public static TextManager GetInstance() {
        return Instance;
    }

    public static bool LoadLanguage(string filename) {
        tmpJez = "Load-" + filename;

        GetInstance ();
        // A null name empties the table, so GetText then returns every key unchanged.
        if (filename == null) {
            textTable = null;
            return false;
        }

        string GetTextFromTextAssetPath = "Languages/" + filename + "";
        TextAsset tAsset = (TextAsset)Resources.Load (GetTextFromTextAssetPath, typeof(TextAsset));

        // A missing asset returns before the table is cleared, which keeps the strings loaded
        // earlier.
        if (tAsset == null) {
            return false;
        }

        if (textTable == null) {
            textTable = new Hashtable ();
        }
        textTable.Clear ();

        StringReader sr = new StringReader (tAsset.text);
        string msgid = null;
        string save_msgid = null;
        string msgstr = null;
        string sr_tmp;
        while ((sr_tmp = sr.ReadLine()) != null) {
            if (sr_tmp.StartsWith ("msgid \"")) {
                // Strips the prefix and the closing quote: msgid "Play" has length 12, so
                // Substring(7, 4) gives Play.
                msgid = sr_tmp.Substring (7, sr_tmp.Length - 8);
                save_msgid = msgid;
            } else if (sr_tmp.StartsWith ("msgstr \"")) {
                msgstr = sr_tmp.Substring (8, sr_tmp.Length - 9);
            } else if (msgid != null && msgstr != null) {
                textTable.Add (msgid, msgstr);
                msgstr = null;
                msgid = null;
            } else if (msgstr == null) {
                msgstr = sr_tmp;
                textTable.Remove (save_msgid);
                textTable.Add (save_msgid, msgstr);
            } else {
                msgstr += "\n" + sr_tmp;
                textTable.Remove (save_msgid);
                textTable.Add (save_msgid, msgstr);
            }
        }
        // The last entry has no line after it to add it above.
        if (msgid != null && msgstr != null) {
            textTable.Add (msgid, msgstr);
        }

        // show dynamic texts
        foreach (tx_LOC text in FindObjectsOfType(typeof(tx_LOC)) as tx_LOC[]) {
            // Toggling the parent off and on reruns tx_LOC.OnEnable, which fetches its string from
            // the new table; inactive objects are not found and pick up the new text when next
            // enabled.
            text.transform.parent.gameObject.SetActive(false);
            text.transform.parent.gameObject.SetActive(true);
        }

        sr.Close ();
        return true;
    }

    public static string GetText(string key) {
        if (key != null && textTable != null && textTable.ContainsKey (key)) {
            string msgstr = (string)textTable [key];
            // An empty translation counts as missing and the key is returned instead, so
            // GetText("Play") with no entry yields Play.
            if (msgstr.Length > 0) {
                key = msgstr;
            }
        }
        return key;
    }
}
