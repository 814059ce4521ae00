/*
 * Each test builds a scene through Engine with Scenes.Build, feeds input through the static Input
 * tables and advances a fixed number of frames with Engine.Step. It then checks positions, scene
 * indices, texts and the sounds recorded in AudioSource.played. All tests share this static state,
 * so parallel runs are disabled for the assembly, and every test starts with Load. Find, Count,
 * Scene and Music all query whatever scene is active at the time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a feature of the game, through the scenes as the example builds them.
public class GameTests
{
    /// <summary>
    /// Sets the builder before loading, then runs one frame so the scene's objects are ready. It
    /// clears the sounds recorded during that frame, so assertions see only the test's own sounds,
    /// and returns the Player the new scene holds.
    /// </summary>
    static Player Load(int index)
    {
        Engine.builder = Scenes.Build;
        Engine.Load(index);
        Run(1);
        AudioSource.played.Clear();
        return Find<Player>();
    }

    /// <summary>
    /// The axis is written on every call, so leaving horizontal out releases it. The press is added
    /// once, before the loop. With pressBetweenSteps the first frame passes false to Engine.Step;
    /// every other frame passes true.
    /// </summary>
    static void Run(int frames, string press = null, float horizontal = 0, bool pressBetweenSteps = false)
    {
        Input.axes["Horizontal"] = horizontal;
        if (press != null)
            Input.pressed.Add(press);
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(!pressBetweenSteps || i > 0);
        }
    }

    static T Find<T>() => Object.FindObjectOfType<T>();
    static int Count<T>() => Object.FindObjectsOfType<T>().Length;
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static string Music => Find<GameController>().GetComponent<AudioSource>().clip.name;

    static void Put(Component c, float x)
    {
        // Only x varies between tests; every object is placed at height 0.5 on the z = 0 plane.
        c.transform.position = new Vector3(x, 0.5f, 0);
    }

    [Fact]
    public void Title()
    {
        Load(0);
        // After 23 frames the prompt shows, and two more frames clear it and switch the music. A
        // text set by hand afterwards must survive 30 frames untouched.
        Run(23);
        Assert.Equal("PRESS START", Find<Text>().text);
        Run(2);
        Assert.Equal(("", "levelThreeTheme"), (Find<Text>().text, Music));
        Assert.Equal(2.6f, Find<Camera>().transform.position.x, 3);
        Find<Text>().text = "HELLO";
        Run(30);
        Assert.Equal("HELLO", Find<Text>().text);
    }

    [Fact]
    public void StartLoadsLevelOneHalfASecondLater()
    {
        Load(0);
        // After 25 frames the start sound is recorded but the scene is still 0; the next frame
        // switches to scene 1.
        Run(25, "Start");
        Assert.Equal((0, "start"), (Scene, AudioSource.played[0]));
        Run(1);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void LevelMusic()
    {
        Load(1);
        Assert.Equal("levelOneTheme", Music);
        Load(2);
        Assert.Equal("levelTwoTheme", Music);
    }

    [Fact]
    public void Walk()
    {
        Player player = Load(1);
        Run(10, null, 0.5f);
        Assert.Equal(-2.8f, player.transform.position.x, 3);
        Assert.True(player.GetComponent<Animator>().bools["Walking"]);
        Run(1, null, -1);
        Assert.True(player.transform.localScale.x < 0);
        Run(1);
        Assert.False(player.GetComponent<Animator>().bools["Walking"]);
        // After an attack, five frames of right input leave the player at -2.84.
        Run(2, "Attack");
        Run(5, null, 1);
        Assert.Equal(-2.84f, player.transform.position.x, 3);
    }

    [Fact]
    public void JumpOnceUntilLanding()
    {
        Player player = Load(1);
        Run(5, "Jump");
        // A second Jump press before landing must not push vertical velocity to 3 or more.
        Run(2, "Jump");
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < 3);
        Run(60);
        // After 60 frames to land, Jump works again and lifts the player above 0.7.
        Run(6, "Jump", pressBetweenSteps: true);
        Assert.True(player.transform.position.y > 0.7f);
    }

    [Fact]
    public void SwordAttack()
    {
        Player player = Load(1);
        Put(player, 2.2f);
        // Attacking from 2.2 costs 10 durability and removes the enemy. The subtraction discounts
        // one pickup, so 3 to 11 pickups in total pass the range check.
        Run(26, "Attack", pressBetweenSteps: true);
        Assert.Equal((90f, "slash", 0), (player.swordDurability, AudioSource.played[0], Count<EnemyAI>()));
        Assert.InRange(Count<Pickup>() - 1, 2, 10);
        Run(25, "Attack");
        Assert.Equal(80, player.swordDurability);

        player = Load(1);
        // With the enemy moved behind the player, turning left and attacking kills it and yields
        // exactly one pickup, worth one material.
        Put(Find<EnemyAI>(), -4);
        Run(1, null, -1);
        Run(25, "Attack");
        Assert.Equal((0, 1, 1f), (Count<EnemyAI>(), Count<Pickup>(), player.materials));

        player = Load(1);
        // At zero durability the attack leaves the enemy alive.
        player.swordDurability = 0;
        Put(player, 2.2f);
        Run(25, "Attack");
        Assert.Equal((0f, 1), (player.swordDurability, Count<EnemyAI>()));
    }

    [Fact]
    public void Pickup()
    {
        Player player = Load(1);
        Put(player, 8);
        Run(2);
        Assert.Equal((1f, 0, "pickUp"), (player.materials, Count<Pickup>(), AudioSource.played[0]));
    }

    [Fact]
    public void Repair()
    {
        Player player = Load(1);
        player.materials = 1;
        // With 1 material, below the required 2, repair changes nothing. With 5, it reaches 110
        // durability, leaves 3 materials and raises the requirement to 4 or 5.
        Run(2, "Repair");
        Assert.Equal((100f, 1f, 2f), (player.swordDurability, player.materials, player.requiredMaterials));
        player.materials = 5;
        Run(2, "Repair", pressBetweenSteps: true);
        Assert.Equal((110f, 3f, "repair"), (player.swordDurability, player.materials, AudioSource.played[0]));
        Assert.InRange(player.requiredMaterials, 4, 5);
    }

    [Fact]
    public void HazardHurtsOnce()
    {
        Player player = Load(1);
        Put(player, 9);
        // Twenty frames on the hazard at x = 9 cost 20 health and record exactly one sound.
        Run(20);
        Assert.Equal((80f, "hurt", 1), (player.health, AudioSource.played[0], AudioSource.played.Count));
    }

    [Fact]
    public void DeathAndFallReloadTheLevel()
    {
        Player player = Load(2);
        // Zero health destroys the player and reloads scene 2 with a new player at 100 health.
        player.health = 0;
        Run(2);
        Assert.Equal((false, 2, 100f), ((bool)player, Scene, Find<Player>().health));
        player = Find<Player>();
        Put(player, 6.5f);
        Run(60);
        Assert.False(player);
    }

    [Fact]
    public void EnemyPatrolTurnsAtTheLedge()
    {
        Load(1);
        Transform enemy = Find<EnemyAI>().transform;
        Run(10);
        Assert.Equal(3.22f, enemy.position.x, 3);
        Run(140);
        Assert.Equal(-180, enemy.eulerAngles.y);
        Assert.InRange(enemy.position.x, 4.4f, 5.6f);
    }

    [Fact]
    public void EnemyStrikesOnlyAPlayerAhead()
    {
        Player player = Load(1);
        Transform enemy = Find<EnemyAI>().transform;
        Put(player, 1.5f);
        Run(30);
        // At 6 the player is out of reach and unharmed, and the enemy keeps patrolling.
        Put(player, 6);
        Run(5);
        Assert.Equal((100f, 3.72f), (player.health, (float)System.Math.Round(enemy.position.x, 2)));
        Put(player, 5);
        Run(15);
        Assert.Equal((90f, "slash,hit,playerGrunt"), (player.health, string.Join(",", AudioSource.played)));
        float x = enemy.position.x;
        // Once the player stands behind it at 1.5, the enemy moves on to the right instead of
        // striking.
        Put(player, 1.5f);
        Run(20);
        Assert.True(enemy.position.x > x);
    }

    [Fact]
    public void FlagLoadsNextLevelThenTheTitle()
    {
        Put(Load(1), 12);
        Run(2);
        Assert.Equal(2, Scene);
        Put(Find<Player>(), 12);
        Run(2);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void Hud()
    {
        Player player = Load(1);
        player.materials = 3;
        Find<HealthBar>().Hurt(60);
        Find<DurabilityBar>().SwordUsed(95);
        // Hurt(60) scales the health bar to 0.4, and SwordUsed(95) scales the durability bar to
        // 0.05.
        Run(1);
        Assert.Equal((0.4f, 0.05f), (Find<HealthBar>().transform.localScale.x, Find<DurabilityBar>().transform.localScale.x));
        Assert.Equal("Materials: 3", Find<MaterialsDisplay>().GetComponent<Text>().text);
        Assert.Equal("Required Materials: 2", Find<RequiredMaterialsDisplay>().GetComponent<Text>().text);
        // No frame runs inside this loop, so the final values come straight from Hurt and
        // SwordUsed.
        for (int i = 0; i < 2; i++)
        {
            Find<HealthBar>().Hurt(60);
            Find<DurabilityBar>().SwordUsed(10);
        }
        Assert.Equal((-20f, -5f), (player.health, player.swordDurability));
    }

    [Fact]
    public void CameraEasesAndHoldsLeftOfMinusFive()
    {
        Player player = Load(1);
        Transform cam = Find<Camera>().transform;
        float x = cam.position.x;
        Run(1);
        // The camera moves a fifth of the way toward -3 each frame. Starting from 0, for example,
        // it would sit at -0.6.
        Assert.Equal(x + (-3 - x) * 0.2f, cam.position.x, 3);
        Put(player, -8);
        x = cam.position.x;
        Run(5);
        // With the player at -8 the camera holds still for five frames.
        Assert.Equal(x, cam.position.x);
    }

    [Fact]
    public void ParallaxFollowsAndRetiles()
    {
        Put(Load(1), -8);
        Put(Find<Camera>(), 30);
        Run(2);
        // With the camera at 30 the background sits at 15; at 42 it jumps to 41.
        Assert.Equal(15, Find<Parallax>().transform.position.x, 3);
        Put(Find<Camera>(), 42);
        Run(2);
        Assert.Equal(41, Find<Parallax>().transform.position.x, 3);
    }
}
