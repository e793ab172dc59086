/*
 * Plays a landing sequence on a parent body. On enable, the object moves to a start point in about
 * one second, then eases along a quadratic curve through the mid point to the end point. Near the
 * end it releases the astronaut, stops the camera following, and after one second hides the
 * astronaut's first child and starts a zoom-in. The camera zooms out to size 35 meanwhile, and the
 * zoom-in to 13 ends with GameOver on a RocketControl.
 */
using UnityEngine;

public class CapsuleScript : MonoBehaviour {
    public Transform mars;
    public Transform startMarsPos;
    public Transform midMarsPos;
    public Transform endMarsPos;
	float moveSpeedUntilStart;

	Camera cam;
	public GameObject astronaut;
    float time;
    bool gotToStartPos;
    bool camZoomedOut;
    bool zoomCamIn;
    void OnEnable()
    {
        time = 0;

		// The speed equals the distance, so MoveTowards at this rate per second arrives in about
		// one second.
		moveSpeedUntilStart = Vector2.Distance(transform.localPosition, startMarsPos.localPosition);
		gotToStartPos = false;
		cam = Camera.main;
        transform.SetParent(mars);
    }
    void Update()
    {
		
        if (!gotToStartPos)
		{
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, startMarsPos.localPosition, moveSpeedUntilStart * Time.deltaTime);
            transform.rotation = Quaternion.Slerp(transform.rotation, startMarsPos.rotation, Time.deltaTime);
            if (Mathf.Abs(transform.position.y - startMarsPos.position.y) < Mathf.Epsilon)
            {
                gotToStartPos = true;
            }
        }
        else if (gotToStartPos)
        {
            // The parameter grows 0.1 per second, so t reaches 1 after ten seconds and GetPoint
            // clamps anything above that.
            time += Time.deltaTime * 0.1f;
            // The current position is passed back in as the first point each frame, so the curve
            // is recomputed from wherever the object is now.
            transform.localPosition = GetPoint(transform.localPosition,midMarsPos.localPosition, endMarsPos.localPosition, time);
            transform.eulerAngles = GetPoint(transform.eulerAngles, midMarsPos.eulerAngles, endMarsPos.eulerAngles, time);

            if (Vector2.Distance(transform.localPosition, endMarsPos.localPosition) < 27)
            {
                // This check runs on every frame within 27 units of the end point, and activeSelf
                // stops the release from repeating.
                if (!astronaut.activeSelf)
                {
					astronaut.SetActive(true);
                    astronaut.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
					astronaut.transform.SetParent(null);
					 
					astronaut.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    cam.GetComponent<CamFollow>().enabled = false;
                    Invoke("DeactivateParachute", 1f);

                }
            }
        }
        
        
        if (cam.orthographicSize < 35 && !camZoomedOut)
        {
			cam.orthographicSize = Mathf.MoveTowards(cam.orthographicSize, 35, Time.deltaTime*5);
			if (cam.orthographicSize >= 35)
			{
				camZoomedOut = true;
			}
        }
        if(zoomCamIn && cam.orthographicSize > 13)
        {
            cam.orthographicSize = Mathf.MoveTowards(cam.orthographicSize, 13, Time.deltaTime * 5);
            if(cam.orthographicSize <= 13)
            {
                // The zoom lands exactly on 13, after which the outer condition fails, so GameOver
                // is called once.
                FindObjectOfType<RocketControl>().GameOver();
            }
        }
    }

    void DeactivateParachute()
	{
		astronaut.transform.GetChild(0).gameObject.SetActive(false);
        zoomCamIn = true;
	}

    /// <summary>
    /// Quadratic Bezier blend; for example, t = 0.5 gives 0.25*p0 + 0.5*p1 + 0.25*p2.
    /// </summary>
    public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        return
            oneMinusT * oneMinusT * p0 +
            2f * oneMinusT * t * p1 +
            t * t * p2;
    }
}
