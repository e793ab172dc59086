/*
 * Deactivates any collider named Bullet that enters this trigger, returning it for reuse.
 */
using UnityEngine;

public class BulletDestroyer : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name == "Bullet")
        {
            coll.gameObject.SetActive(false);
        }

    }

}
