/*
 * Pooled bullet that sits above the player while hidden, then, when fired, jumps there and glides
 * upward at the shared bullet speed until a trigger hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletScript : MonoBehaviour {
	RectTransform thisR;
	Vector2 targetPos;
	Image thisImg;
	public void Init()
	{
		thisR = GetComponent<RectTransform>();
		thisR.anchoredPosition = PlayerControl.thisR.anchoredPosition + Vector2.up * 100;
		gameObject.SetActive(false);
	}
    public AudioSource audio;
    public AudioClip click;

    public void FireBullet()
	{
       
        thisR.anchoredPosition = PlayerControl.thisR.anchoredPosition + Vector2.up * 100;
		// The target is 2000 units up, so the bullet keeps moving until a destroyer or an obstacle
		// deactivates it.
		targetPos = new Vector2(thisR.anchoredPosition.x, thisR.anchoredPosition.y + 2000);
		gameObject.SetActive(true);
        
        audio.clip = click;
        audio.volume = 1f;
        audio.Play();
    }
	void Update()
	{
        thisR.anchoredPosition = Vector2.MoveTowards(thisR.anchoredPosition, targetPos, NumberShooterMain.bulletSpeed * Time.deltaTime);
    }

}
