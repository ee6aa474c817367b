/*
 * Destroys bullets, enemies, pickups and shields when their colliders leave this object's 2D
 * trigger.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

    public void OnTriggerExit2D(Collider2D collision)
    {
        // Tags must match exactly. Objects with any other tag are left alone when they exit.
        if (collision.tag == "PlayerBullet" || collision.tag == "DanEnemy" || collision.tag == "enemy" || collision.tag == "ItemQua" || collision.tag == "Shield" || collision.tag == "PowerItem")
        {
            Destroy(collision.gameObject);
        }
    }
}
