/*
 * Moves a background sprite at a fraction of the camera's x movement and jumps its anchor by one
 * sprite width to keep it tiling.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    float length;
    float startPos;
    public GameObject cam;
    public float parallaxEffect;
    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.position.x;
        length = GetComponent<SpriteRenderer>().bounds.size.x;
    }

    void FixedUpdate()
    {
        // This is how far the camera has moved past the layer. With parallaxEffect 0.5, length 20,
        // startPos 0 and camera x 42, dist is 21 and exceeds 20, so startPos becomes 20.
        float dist = cam.transform.position.x * (1 - parallaxEffect);
        // With parallaxEffect 1, the layer moves with the camera; with 0, it stays put.
        float distMove = cam.transform.position.x * parallaxEffect;

        transform.position = new Vector3(startPos + distMove, transform.position.y, transform.position.z);

        if (dist > startPos + length)
        {
            startPos += length;
        }
        else if (dist < startPos - length)
        {
            startPos -= length;
        }


    }
}
