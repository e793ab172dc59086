/*
 * Shrinks this object every frame while ParticleCollider's shared flag is set, and destroys it
 * once its x scale drops below 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Random = UnityEngine.Random;

public class fade : MonoBehaviour
{

    public float reset;
    // Use this for initialization
    void Start()
    {

        reset = 200f;
    }

    // Update is called once per frame
    void Update()
    {
        ShowerWork();
    }

    private IEnumerator WaithforSoap(float time)
    {

        yield return new WaitForSeconds(2f);
        Destroy(GameObject.FindWithTag("sope-sphere"));
        ParticleCollider._ParticleCollider = false;
    }

    public void ShowerWork()
    {
        if (ParticleCollider._ParticleCollider)
        {
            // Each axis loses 15 units per second. For example, a scale of 5 drops below 2 after
            // about 0.2 s.
            transform.localScale -= new Vector3(1f, 1f, 1f) * Time.deltaTime * 15f;
            if (transform.localScale.x < 2f)
            {
                Destroy(this.gameObject);
            }
        }
    }

}
