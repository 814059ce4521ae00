using UnityEngine;

public class TitleScreenCam : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Fixed 0.1 per frame, so scroll speed depends on frame rate.
        transform.Translate(new Vector3(0.1f, 0, 0));
    }
}
