/*
 * Collects a material when the player collides with it: plays the pickup sound, adds one to the
 * player's materials and destroys itself.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            FindObjectOfType<Player>().GetComponent<AudioSource>().PlayOneShot(FindObjectOfType<Player>().pickUp);
            FindObjectOfType<Player>().materials++;
            // Destroying the object right away stops a second contact from counting twice.
            Destroy(this.gameObject);
        }
    }
}
