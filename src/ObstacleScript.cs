/*
 * A numbered block in an obstacle row. Each bullet hit lowers its count, and at zero the block
 * hides, scores a point and speeds up both player and bullets. Every second clear, counted across
 * all blocks, widens the life range up to its caps. Touching a visible block ends the round, while
 * touching a cleared one triggers the next row, and a static flag blocks repeat triggers for two
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObstacleScript : MonoBehaviour {
	Text livesDisplay;
	int lives;
    static int deaths;
    Image img;
    Text txt;
    public void GetDisplay()
	{
		livesDisplay = transform.GetChild(0).GetComponent<Text>();
		float sizeDelta = GetComponent<RectTransform>().sizeDelta.x;
		// The collider is made square from the rect width to match the laid-out block.
		GetComponent<BoxCollider2D>().size = new Vector2(sizeDelta, sizeDelta);
		img = GetComponent<Image>();
		txt = transform.GetChild(0).GetComponent<Text>();
	}
	public void Init()
	{
		// With the starting 1 and 6, the count lands from 1 to 5.
		lives = Random.Range(NumberShooterMain.minLives, NumberShooterMain.maxLives);
        livesDisplay.text = lives.ToString();
		img.enabled = true;
		txt.enabled = true;
    }
    public static bool generated;
    void OnTriggerEnter2D(Collider2D coll)
	{
		// img.enabled marks a live block, so cleared blocks let bullets pass through.
		if(coll.name == "Bullet" && img.enabled)
		{
			lives--;
            livesDisplay.text = lives.ToString();
			if(lives == 0)
			{
				NumberShooterMain.score++;
				NumberShooterMain.s_scoreDisplay.text = NumberShooterMain.score.ToString();
				NumberShooterMain.playerYMoveSpeed += 10;
                NumberShooterMain.bulletSpeed += 10;
				img.enabled = false;
				txt.enabled = false;
                deaths++;
                // Worked example: starting at 1 and 6, ten clears give a range of 6 to 11.
                // minLives stops at 7 and maxLives at 20.
                if(deaths == 2)
                {
                    deaths = 0;
                    if(NumberShooterMain.minLives < 7)
                    {
                        NumberShooterMain.minLives += 1;
                    }
                    if(NumberShooterMain.maxLives < 20)
                    {
                        NumberShooterMain.maxLives += 1;
                    }
                }
			}
            // Any hit on a live block uses up the bullet.
            coll.gameObject.SetActive(false);
          	            
        }

		else if (coll.name == "Player")
		{
            
			if(img.enabled)
			{

				Camera.main.GetComponent<NumberShooterMain>().GameOver();
			}
			else if(!generated)
			{
                Camera.main.GetComponent<NumberShooterMain>().GeneratObstacles();
				generated = true;
				Invoke("SetGeneratedToFalse", 2);
			}
		}
	}
	void SetGeneratedToFalse()
	{
		generated = false;
	}
}
