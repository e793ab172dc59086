/*
 * Controls the player marker during a round. While the pointer is held between the screen limits,
 * the marker follows its x and fires pooled bullets every 0.3 seconds held. The marker also climbs
 * steadily at the shared move speed.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
	public BulletScript[] bullets;
	public Vector2 startPos;
	public static RectTransform thisR;
	WaitForSeconds waitTime;
	public RectTransform canvas;
    float timer;
	void Awake()
	{
		thisR = GetComponent<RectTransform>();
		// This position is restored by StartGame and by ResetPlayerPosition.
		startPos = thisR.anchoredPosition;
        waitTime = new WaitForSeconds(0.3f);
        bulletCtrl = 0;
		for (int i = 0; i < bullets.Length; i++)
		{
			bullets[i].Init();
		}

	}
	public void StartGame()
	{
		thisR.anchoredPosition = startPos;
	}
    void Update()
    {
        if (NumberShooterMain.gameOn)
        {
			
                if (Input.GetMouseButton(0))
                {
                if (Input.mousePosition.y > NumberShooterMain.botScrLimit)
                {
                    if (Input.mousePosition.y < NumberShooterMain.topScrLimit)
                    {
                        Vector2 localPos;

                        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, Input.mousePosition, Camera.main, out localPos);
                        // The screen point is mapped into the canvas and then to world space; only
                        // x is used, and y is kept.
                        this.transform.position = new Vector2(canvas.transform.TransformPoint(localPos).x, transform.position.y);
                        // The timer advances only while the pointer is inside the limits and is
                        // not cleared on release, so partial waits carry over.
                        timer += Time.deltaTime;
                        if (timer >= 0.3f)
                        {
                            timer = 0;
                            FireBullets();
                        }


                    }
                }

            }


            // The distant target gives steady upward motion, faster by 10 per cleared block.
            thisR.anchoredPosition = Vector2.MoveTowards(thisR.anchoredPosition, new Vector2(thisR.anchoredPosition.x, 150000), NumberShooterMain.playerYMoveSpeed * Time.deltaTime);
        }
    }
    int bulletCtrl;
	void FireBullets()
	{
		
			// Bullets fire round robin, so with four bullets the fifth shot reuses the first even
			// if it is still flying.
			bullets[bulletCtrl].FireBullet();
		bulletCtrl++;
		if(bulletCtrl == bullets.Length)
		{
			bulletCtrl = 0;
		}
	}
	public void ResetPlayerPosition()
	{
		// The first call on an uncached rect only caches it; later calls restore startPos.
		if(thisR == null)
		{
			thisR = GetComponent<RectTransform>();
		}
		else{
			thisR.anchoredPosition = startPos;
		}
		
	}
	public void GameOver()
	{
		// Hides every bullet so none keep flying after the round.
		for (int i = 0; i < bullets.Length; i++)
		{
			bullets[i].gameObject.SetActive(false);
		}
	}
}
