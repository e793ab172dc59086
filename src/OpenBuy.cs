/*
 * A click opens the buy panel for item Broj through SminkanjeManager.instance.
 */
using UnityEngine;

public class OpenBuy : MonoBehaviour {

	public int Broj;

	public void OnMouseDown(){
		SminkanjeManager.instance.Buy(Broj);
	}
}
