/*
 * Shows the player's sword durability as a horizontal bar and lowers durability when told the
 * sword was used.
 */
using UnityEngine;

public class DurabilityBar : MonoBehaviour
{
    Player player;
    RectTransform rt;

    private void Start()
    {
        player = FindObjectOfType<Player>();
        rt = GetComponent<RectTransform>();
    }

    public void SwordUsed(float useVal)
    {
        // Subtracts only while durability is positive, so one use can leave it below zero.
        if(player.swordDurability > 0)
        {
            player.swordDurability -= useVal;
        }
    }

    private void Update()
    {
        // Durability 100 gives full width and 50 gives half width.
        rt.localScale = new Vector2(player.swordDurability / 100, rt.localScale.y);
    }
}
