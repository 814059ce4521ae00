using UnityEngine;
using UnityEngine.UI;

public class MaterialsDisplay : MonoBehaviour
{
    Player player;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so it follows pickups and repair costs without events.
        GetComponent<Text>().text = "Materials: " + player.materials;
    }
}
