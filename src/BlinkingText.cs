/*
 * Flashes the attached UI Text between "PRESS START" and empty, switching once half a second of
 * frame time has built up.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkingText : MonoBehaviour
{
    float totalTime;

    private void Update()
    {
        totalTime += Time.deltaTime;
        if (totalTime >= 0.5f)
        {
            BlinkText();
            totalTime = 0;
        }
    }

    void BlinkText()
    {
        // Text other than these two values is never changed, so the label must start as one of
        // them.
        if (GetComponent<Text>().text == "PRESS START")
        {
            GetComponent<Text>().text = "";
        }
        else if (GetComponent<Text>().text == "")
        {
            GetComponent<Text>().text = "PRESS START";
        }
    }

}
