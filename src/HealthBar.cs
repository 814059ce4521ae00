using UnityEngine;

public class HealthBar : MonoBehaviour
{
    Player player;
    RectTransform rt;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
        rt = GetComponent<RectTransform>();
    }

    public void Hurt(float damage)
    {
        // Health can go below zero by one hit; the Player treats zero or less as death.
        if(player.health > 0)
        {
           player.health = player.health - damage;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Width is health as a fraction of 100.
        rt.localScale = new Vector2(player.health / 100, 1);
    }
}
