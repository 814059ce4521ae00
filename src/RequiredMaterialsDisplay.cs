using UnityEngine;
using UnityEngine.UI;

public class RequiredMaterialsDisplay : MonoBehaviour
{
    Player player;
    // Start is called before the first frame update
    void Start()
    {
        // Player must exist in the scene before Start, or Update throws.
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reflects the rising repair cost after each repair.
        GetComponent<Text>().text = "Required Materials: " + player.requiredMaterials;

    }
}
