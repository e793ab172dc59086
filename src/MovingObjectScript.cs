/*
 * Slides a UI object from anchored y 1550 to the origin at ColorSwitch.s_moveSpeed per second,
 * restarting whenever it is re-enabled.
 */
using UnityEngine;

public class MovingObjectScript : MonoBehaviour
{
	private RectTransform thisR;

	private void OnEnable()
	{
		thisR = GetComponent<RectTransform>();
		thisR.anchoredPosition = new Vector2(0, 1550f);
	}


   	//PLAY MOVEMENT
	private void Update()
	{
		thisR.anchoredPosition = Vector2.MoveTowards (thisR.anchoredPosition, 
			new Vector2 (0, 0), ColorSwitch.s_moveSpeed * Time.deltaTime);
	}



}
