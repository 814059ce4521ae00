/*
 * Deals 20 damage through the HealthBar when the player enters this trigger and plays the player's
 * hurt clip on the player's own AudioSource.
 */
using UnityEngine;

public class Hazard : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            FindObjectOfType<HealthBar>().Hurt(20);
            FindObjectOfType<Player>().GetComponent<AudioSource>().PlayOneShot(FindObjectOfType<Player>().hurt);
        }
    }
}
