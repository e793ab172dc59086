/*
 * Each time it is enabled, writes the translation of STRING into its Text, or into its TextMesh
 * when textMeshbool is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class tx_LOC : MonoBehaviour{
	public string STRING;
	public bool textMeshbool = false;
	void OnEnable() {
		if (!textMeshbool){
			gameObject.GetComponent<Text>().text = TextManager.GetText (STRING);
		}else{
			gameObject.GetComponent<TextMesh>().text = TextManager.GetText (STRING);
		}
        
    }
}
