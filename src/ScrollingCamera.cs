/*
 * Moves the camera's x toward the track point on each physics step, but only while the point is at
 * x -5 or greater.
 */
using UnityEngine;

public class ScrollingCamera : MonoBehaviour
{
    public float xCharRange = 1;
    public float xTrackSmooth = 10;
    public Vector2 maxXlevel;
    public Vector2 minXLevel;
    public Transform cameraTrackPoint;

    void FixedUpdate()
    {
        if (cameraTrackPoint.position.x >= -5)
        {
            // The lerp factor is xTrackSmooth times the step time. With the default 10 and a 0.02
            // step, the camera covers 20% of the remaining gap each step.
            float x = Mathf.Lerp(transform.position.x, cameraTrackPoint.position.x, xTrackSmooth * Time.deltaTime);
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }
    }
}
