using UnityEngine;

public class StartSound : MonoBehaviour
{
    public AudioClip sound;


    // Update is called once per frame
    void Update()
    {
        // Plays the confirmation sound on the same press that GameController uses to start
        // loading.
        if (Input.GetButtonDown("Start"))
        {
            GetComponent<AudioSource>().PlayOneShot(sound);
        }
    }
}
