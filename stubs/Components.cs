// Stand-in for the Unity engine (not Unity): camera, blank sprites, sound, animation, UI text and scenes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main => FindObjectOfType<Camera>();
    }

    // The art is missing: a blank placeholder of the size the host gives it.
    public class SpriteRenderer : Component
    {
        public Bounds bounds;
    }

    // A named placeholder with no sound in it.
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    // Plays nothing: it records the names of the clips played, so that a run can show them.
    public class AudioSource : Component
    {
        public static List<string> played = new List<string>();
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip.name);
        }
    }

    // A trigger plays the clip of that name: each of its events calls a method on this object
    // after its delay, as an animator controller holds them.
    public class Animator : Component
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public Dictionary<string, (float delay, string method)[]> clips = new Dictionary<string, (float, string)[]>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void SetTrigger(string name)
        {
            if (clips.TryGetValue(name, out var events))
            {
                foreach (var e in events)
                {
                    Engine.After(e.delay, gameObject, () => Engine.Send(gameObject, e.method, null));
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.sceneIndex };
        }

        // The scene changes at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pending = sceneBuildIndex;
        }
    }
}
