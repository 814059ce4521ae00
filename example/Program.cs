/*
 * Drives the game from text. It installs the scene builder and loads scene 0. Then, for each valid
 * input line, it sets that line's held axes and one-frame presses, steps the engine the given
 * number of frames and prints a snapshot. Axes and the played-sound list are cleared before each
 * line, so an axis holds only for the line that names it and each printout lists only that line's
 * sounds.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The host: loads the title, then runs one line of moves at a time from standard input, e.g.
// "30 Horizontal=1" (30 frames holding the axis) or "1 Jump" (pressed on the line's first frame),
// and prints the game's state after each line.
public static class Program
{
    public static void Main()
    {
        Engine.builder = Scenes.Build;
        Engine.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A bad line is reported and skipped with no frames run: "-1 Jump" and "30
            // Horizontal=x" are rejected, while any word without '=' is accepted as a button name.
            if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 0
                || words.Skip(1).Any(w => w.Contains('=') && !float.TryParse(w.Split('=')[1], out _)))
            {
                Console.WriteLine("can't read \"" + line + "\": a number of frames, then Name=value for an axis or a button's name");
                continue;
            }
            Input.axes.Clear();
            AudioSource.played.Clear();
            foreach (string word in words.Skip(1))
            {
                if (word.Contains('='))
                    Input.axes[word.Split('=')[0]] = float.Parse(word.Split('=')[1]);
                else
                    Input.pressed.Add(word);
            }
            // With 0 frames nothing steps, so that line's presses stay set and count on the next
            // line's first frame.
            for (int i = 0; i < frames; i++)
            {
                Engine.Step();
            }
            Console.WriteLine(State());
        }
    }

    static string State()
    {
        string state = "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        Player player = Object.FindObjectOfType<Player>();
        // Only the level layout builds a player, so on the title the snapshot goes straight to its
        // texts and music.
        if (player)
        {
            Vector3 p = player.transform.position;
            state += $" | player ({p.x:0.00}, {p.y:0.00}) health {player.health} durability {player.swordDurability}"
                + $" materials {player.materials}/{player.requiredMaterials}"
                + $" | bars {Object.FindObjectOfType<HealthBar>().transform.localScale.x:0.00} {Object.FindObjectOfType<DurabilityBar>().transform.localScale.x:0.00}"
                + $" | enemies {Object.FindObjectsOfType<EnemyAI>().Length} pickups {Object.FindObjectsOfType<Pickup>().Length}";
        }
        state += " | " + string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => "\"" + t.text + "\""));
        state += " | music " + Object.FindObjectOfType<GameController>().GetComponent<AudioSource>().clip?.name;
        return state + " | sounds: " + string.Join(", ", AudioSource.played);
    }
}
