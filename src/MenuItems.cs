/*
 * Deletes every PlayerPrefs key, including the stored music on/off setting.
 */
using UnityEngine;

public class MenuItems {
	static void NewMenuOption () {
       PlayerPrefs.DeleteAll();
	}
}
