/*
 * Moves the target with the slider: a value of 0.5 puts it at local (0, 20, -111).
 */
using UnityEngine;

public class cameraward : MonoBehaviour {

	public UnityEngine.UI.Slider slide;
	public GameObject move;

	public void slidee()
	{
		move.transform.localPosition = new Vector3 (0f, slide.value * 40, slide.value * -222);

	}
}
