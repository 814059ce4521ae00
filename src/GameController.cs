/*
 * Picks background music by build index and starts it whenever it isn't already playing. On the
 * title scene (index 0), pressing Start loads scene 1 half a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public AudioClip levelOneTheme;
    public AudioClip levelTwoTheme;
    public AudioClip levelThreeTheme;

    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            // The title scene uses the third level's theme.
            audioSource.clip = levelThreeTheme;
            if (Input.GetButtonDown("Start"))
            {
                // The 0.5 second delay comes before the scene change; a press on each frame of
                // that delay schedules another load.
                Invoke("LoadGame", 0.5f);
            }
        }
            
        else if (SceneManager.GetActiveScene().buildIndex == 1)
            audioSource.clip = levelOneTheme;
        else if (SceneManager.GetActiveScene().buildIndex == 2)
            audioSource.clip = levelTwoTheme;
        // The clip is set every frame, but Play is only called when nothing is playing, so a
        // running clip is not restarted.
        if (!audioSource.isPlaying)
            audioSource.Play();
    }

    void LoadGame()
    {
        SceneManager.LoadScene(1);
    }
}
