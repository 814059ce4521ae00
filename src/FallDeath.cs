/*
 * Sends the player back through Player.Die when it enters this trigger.
 */
using UnityEngine;

public class FallDeath : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            FindObjectOfType<Player>().Die();
        }
    }
}
