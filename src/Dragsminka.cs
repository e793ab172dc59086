/*
 * Lets the player drag a makeup tool with the mouse and sends it back to its start point on
 * release. OnMouseDown stops any return in progress, starts a pickup animation on the character
 * and records the grab offset. OnMouseDrag moves the tool with the cursor, tilts and flips it by
 * screen side and picks a character animation from SminkanjeManager.instance.WhatState. OnMouseUp
 * resets the pose and starts MoveFromTo, keeping the coroutine handle so the next grab can cancel
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

    public class Dragsminka : MonoBehaviour {

    public Animator skala;
    public SpriteRenderer slika;

    public Animator karakter;
    private Vector3 _startPosition;
    public float retrunSpeed = 1.3f;
    /// <summary>
    /// Each instance overwrites this in Awake, so with several tools it refers to whichever woke
    /// last.
    /// </summary>
    public static Dragsminka drag;
    private Vector3 _screenPoint;
    private Vector3 _offset;
    Coroutine _retrunToStart;
    public void Awake()
    {
        drag = this;
        // Captured once in Awake; every release returns the tool to this point.
        _startPosition = gameObject.transform.position;
    }
    public void OnMouseDown()
    {
        // A tool grabbed again on its way back stops returning.
        if (_retrunToStart != null)
        {
            StopCoroutine(_retrunToStart);
        }
        if (SminkanjeManager.instance.WhatState == 0)
        {
            karakter.Play("sminka usta pocetna");
        }
        // This check comes after the state test, so for the object named gumica its animation is
        // requested last.
        if (this.gameObject.name == "gumica")
        {


            karakter.Play("sminka brise pocetna");
        }


         skala.Play("pocetna"); 

	    _screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
	    // Storing the gap between the tool and the cursor, taken at the tool's depth, keeps the
	    // tool from snapping its centre to the cursor while dragging.
	    _offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x ,Input.mousePosition.y,_screenPoint.z));


    }

    void OnMouseDrag()
    {


        
        
        // The sign of world x picks the pose: from 0 upward the tool tilts 40 degrees and flips,
        // and below 0 it tilts -40 degrees without flipping.
        if (transform.position.x >= 0)
        {

            transform.rotation = Quaternion.AngleAxis(40, Vector3.forward);
            slika.flipX = true;

            if(SminkanjeManager.instance.WhatState == 3||SminkanjeManager.instance.WhatState == 1)
            { 
            // Both the start and idle states are tested, so the start animation plays once per
            // entry instead of restarting on every drag frame.
            if (!karakter.GetCurrentAnimatorStateInfo(0).IsName("sminka obrazD pocetna"))
            {
                if (!karakter.GetCurrentAnimatorStateInfo(0).IsName("sminka obrazD iddle")) 
                {
                    karakter.Play("sminka obrazD pocetna");
                } 
            }
            }
            else if(SminkanjeManager.instance.WhatState == 2)
            {
                if (!karakter.GetCurrentAnimatorStateInfo(0).IsName("sminka kapakL pocetna"))
                {
                    if (!karakter.GetCurrentAnimatorStateInfo(0).IsName("sminka kapakL iddle"))
                    {
                        karakter.Play("sminka kapakL pocetna");
                    }
                }
            }
        }   

        else
        {
            transform.rotation = Quaternion.AngleAxis(-40,Vector3.forward);
            slika.flipX = false;

            if (SminkanjeManager.instance.WhatState == 3||SminkanjeManager.instance.WhatState == 1)
            { 
            if (!karakter.GetCurrentAnimatorStateInfo(0).IsName("sminka obrazL pocetna"))
            {
                if (!karakter.GetCurrentAnimatorStateInfo(0).IsName("sminka obrazL iddle"))
                {
                    karakter.Play("sminka obrazL pocetna");
                }
            }
            } 
            else if(SminkanjeManager.instance.WhatState == 2)
            {


                if (!karakter.GetCurrentAnimatorStateInfo(0).IsName("sminka kapakD pocetna"))
                {
                    if (!karakter.GetCurrentAnimatorStateInfo(0).IsName("sminka kapakD iddle"))
                    {
                        karakter.Play("sminka kapakD pocetna");
                    }
                }
            }
        }




	    Vector3 _cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
	    Vector3 _cursorPosition = Camera.main.ScreenToWorldPoint(_cursorPoint) + _offset;
	    gameObject.transform.position = _cursorPosition;


    }
    public void OnMouseUp()
    {
        karakter.SetTrigger("tokraj");
        if(this.gameObject.name=="gumica")
        {
            transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
        }
        else if (this.gameObject.tag == "karmin")
        {
            transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
        }
        else
        {
            transform.rotation = Quaternion.AngleAxis(-30, Vector3.forward);
        }
        slika.flipY = false; 
        slika.flipX = false; 

        skala.Play("vrati");

        _retrunToStart = StartCoroutine(MoveFromTo(gameObject.transform, gameObject.transform.position, _startPosition, retrunSpeed));

	}

	IEnumerator MoveFromTo(Transform objectToMove, Vector3 a, Vector3 b, float speed)
	{
	    // The step per fixed update is speed over distance. With speed 1.3, distance 2 and
	    // fixedDeltaTime 0.02 it is 0.013, so t passes 0.3 after 24 steps: the tool covers about
	    // 31% of the way and then snaps to b. If a equals b, the step is infinite and the first
	    // Lerp lands on b.
	    float _step = (speed / (a - b).magnitude) * Time.fixedDeltaTime;



	    float t = 0;
	    while (t <= 0.3f)
	    {
	        t += _step;
	        objectToMove.position = Vector3.Lerp(a, b, t);
	        yield return new WaitForFixedUpdate();
	    }
	    objectToMove.position = b;
	}


}
