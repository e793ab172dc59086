/*
 * Drives one whack-a-mole target. ActivateMole gives it a random look and name, then Update raises
 * it, holds it for timeToBeUp and lowers it. When WhackAMoleMain sets isHit, Update lowers it at
 * once. DectivateMole resets it and tells WhackAMoleMain to speed up.
 */
using UnityEngine;

public class MoleScript : MonoBehaviour {
    public bool isActive;
    public float timeToBeUp, speed;
    public bool isHit;

    Vector3 upPosition, startPos;
    float timer;
    bool isUp;
    SpriteRenderer thisRend;

	// Use this for initialization
	void Start () {
        startPos = transform.localPosition;
        // Only y changes, to the shared moleUpY, so the target rises straight up from its hole.
        upPosition = new Vector3(transform.localPosition.x, WhackAMoleMain.Instance.moleUpY, transform.localPosition.z);
        isActive = false;
        timer = 0f;
        isUp = false;
        isHit = false;
        thisRend = GetComponent<SpriteRenderer>();
	}
	
    public void ActivateMole(float _timeUp, float _speed)
    {
        isActive = true;
        timeToBeUp = _timeUp;
        speed = _speed;
        timer = 0f;
        isUp = false;
        // Random.Range on ints excludes 100: 0 to 9 gives a bomb (10%), 10 to 39 a carrot (30%)
        // and 40 to 99 a mole (60%). WhackAMoleMain tells these apart by the object name set here.
        int thingsColor = Random.Range(0, 100);
        thisRend.color = Color.white;

        if (thingsColor >= 0 && thingsColor < 10) //Bobm
        {
            thisRend.sprite = WhackAMoleMain.Instance.moleSprites[0];
            gameObject.name = "Bomb";
        }
        else if (thingsColor >= 10 && thingsColor < 40) //Carrot
        {
            thisRend.sprite = WhackAMoleMain.Instance.moleSprites[1];
            gameObject.name = "Carrot";
        }
        else //normal mole
        {
            thisRend.sprite = WhackAMoleMain.Instance.moleSprites[2];
            gameObject.name = "Mole";
        }

        // The collider is enabled so the click raycast can hit the target; DectivateMole disables
        // it again.
        GetComponent<BoxCollider>().enabled = true;
    }

	// Update is called once per frame
	void Update () {
        if (isActive && !isHit)
        {
            if (!isUp)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, upPosition, speed * Time.deltaTime);
                // The exact comparison works because MoveTowards lands exactly on the target once
                // it is within one step.
                if (transform.localPosition.y == upPosition.y)
                {
                    isUp = true;
                }
            }

            if (isUp)
            {
                timer += Time.deltaTime;
                if (timer > timeToBeUp)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, startPos, speed * Time.deltaTime);
                    if (transform.localPosition.y == startPos.y)
                    {
                        // Only an unhit Mole that sinks back costs a life; bombs and carrots that
                        // time out cost nothing.
                        if (gameObject.name == "Mole")
                        {
                            WhackAMoleMain.Instance.ReduceLife();
                        }
                        DectivateMole();
                    }
                }
            }
        }
        else if (isHit && isActive)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, startPos, speed * Time.deltaTime);
            if (transform.localPosition.y == startPos.y)
            {
                DectivateMole();
            }
        }
	}

    public void DectivateMole()
    {
        isActive = false;
        isHit = false;
        transform.localPosition = startPos;
        timer = 0f;
        isUp = false;
        // Clearing the colour hides the sprite while the target waits in its hole.
        thisRend.color = Color.clear;
        GetComponent<BoxCollider>().enabled = false;
        // Every deactivation raises the speed, including those run by the reset loops in StartGame
        // and GameOver.
        WhackAMoleMain.Instance.IncreaseSpeed();
    }
}
