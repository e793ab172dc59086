/*
 * Spins the target while the knife game is on, scaling rotSpeed by the level's curve.
 */
using UnityEngine;

public class KnifeTargetScript : MonoBehaviour
{
	public static AnimationCurve anim;
	private float timer;

	//Unity methods
	void Update ()
	{
        if (KnifeMainScript.gameOn)
        {
            // The timer runs from 0 to 1 over ten seconds and then restarts; rotation is applied
            // per frame.
            timer += (Time.deltaTime*.1f);
            if(timer >= 1)
            {
                timer = 0;
            }

            transform.Rotate(Vector3.forward, KnifeMainScript.rotSpeed * anim.Evaluate(timer));
        }
    }

}
