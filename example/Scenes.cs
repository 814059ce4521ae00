/*
 * Builds a scene's objects in code each time the engine loads an index, then links them through
 * the fields it sets. Both branches start with a GameController holding the three theme clips and
 * a camera. The title then adds its text and start sound and returns early. The levels add the
 * ground, hazards, a pickup, an enemy, the player, the camera's tracking, a parallax background
 * and the UI.
 */
using UnityEngine;
using UnityEngine.UI;

// Builds in code what the scenes hold, from blank placeholders: named clips and sized boxes.
// Scene 0 is the title; scenes 1 and 2, the levels, share one layout.
public static class Scenes
{
    public static void Build(int index)
    {
        GameController game = Thing("GameController", 0, 0).AddComponent<GameController>();
        game.gameObject.AddComponent<AudioSource>();
        game.levelOneTheme = new AudioClip("levelOneTheme");
        game.levelTwoTheme = new AudioClip("levelTwoTheme");
        game.levelThreeTheme = new AudioClip("levelThreeTheme");
        GameObject cam = Thing("Main Camera", 0, 2);
        cam.AddComponent<Camera>();
        if (index == 0)
        {
            cam.AddComponent<TitleScreenCam>();
            Text title = Thing("Title", 0, 0).AddComponent<Text>();
            title.text = "PRESS START";
            title.gameObject.AddComponent<BlinkingText>();
            StartSound start = Thing("StartSound", 0, 0).AddComponent<StartSound>();
            start.gameObject.AddComponent<AudioSource>();
            start.sound = new AudioClip("start");
            return;
        }

        // The ground's top is at y 0: one box spans x −10 to 6, the other 7 to 23, and the
        // FallDeath trigger, spanning x 6 to 7 at y −4, lies under the gap between them.
        Box("Ground", -2, -0.5f, 16, 1);
        Box("FallDeath", 6.5f, -4, 1, 1, true).gameObject.AddComponent<FallDeath>();
        Box("Ground", 15, -0.5f, 16, 1);
        Box("Hazard", 9, 0.25f, 0.5f, 0.5f, true).gameObject.AddComponent<Hazard>();
        Box("EndFlag", 12, 1, 0.5f, 2, true).gameObject.AddComponent<EndFlag>();
        GameObject prefab = Box("Pickup", 0, 0, 0.3f, 0.3f).gameObject;
        prefab.AddComponent<Pickup>();
        prefab.AddComponent<Rigidbody2D>();
        // Taken out of the scene, the prefab is found by no search and stepped by nothing; the
        // player keeps it to copy later, and one copy is placed now, its 0.3 box centred at 0.15
        // so it rests on the ground.
        Engine.KeepOut(prefab);
        Object.Instantiate(prefab, new Vector3(8, 0.15f, 0), Quaternion.identity);

        // With no Rigidbody2D the enemy is neither dropped by gravity nor pushed out of boxes; its
        // box, bottom at y 0, still takes part in touch messages with the player, which has one.
        GameObject enemy = Box("Enemy", 3, 0.5f, 0.8f, 1).gameObject;
        enemy.tag = "Enemy";
        enemy.AddComponent<AudioSource>();
        Events(enemy, "Attack", "AttackDone");
        EnemyAI ai = enemy.AddComponent<EnemyAI>();
        ai.groundTransform = Thing("GroundProbe", 0, 0).transform;
        ai.groundTransform.parent = enemy.transform;
        // Set after the parent, this offset puts the probe at (3.6, 0.2) while the enemy is
        // unturned; with the enemy's eulerAngles.y at 180 the x offset flips and the probe sits at
        // x 2.4.
        ai.groundTransform.localPosition = new Vector3(0.6f, -0.3f, 0);
        ai.movingRight = true;
        ai.speed = 1;
        ai.attackRange = 1;
        ai.groundDist = 1;
        ai.attackHitbox = new Vector3(-0.8f, 0, 0);
        ai.slash = new AudioClip("slash");
        ai.hit = new AudioClip("hit");
        ai.playerGrunt = new AudioClip("playerGrunt");

        GameObject body = Box("Player", -3, 0.5f, 0.5f, 1).gameObject;
        body.tag = "Player";
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<AudioSource>();
        // The end event calls AttackComplete here but AttackDone on the enemy; a method name the
        // script lacks is skipped without error.
        Events(body, "Attack", "AttackComplete");
        Player player = body.AddComponent<Player>();
        player.gizmosLocation = new Vector3(0.5f, 0, 0);
        player.pickupOBJ = prefab;
        player.hit = new AudioClip("hit");
        player.repair = new AudioClip("repair");
        player.slash = new AudioClip("slash");
        player.hurt = new AudioClip("hurt");
        player.pickUp = new AudioClip("pickUp");

        cam.AddComponent<ScrollingCamera>().cameraTrackPoint = body.transform;
        Parallax layer = Thing("Background", 0, 2).AddComponent<Parallax>();
        layer.gameObject.AddComponent<SpriteRenderer>().bounds.size = new Vector3(20, 10, 0);
        layer.cam = cam;
        layer.parallaxEffect = 0.5f;

        Thing("HealthBar", 0, 0).AddComponent<RectTransform>().gameObject.AddComponent<HealthBar>();
        Thing("DurabilityBar", 0, 0).AddComponent<RectTransform>().gameObject.AddComponent<DurabilityBar>();
        Thing("Materials", 0, 0).AddComponent<Text>().gameObject.AddComponent<MaterialsDisplay>();
        Thing("RequiredMaterials", 0, 0).AddComponent<Text>().gameObject.AddComponent<RequiredMaterialsDisplay>();
    }

    static GameObject Thing(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static Collider2D Box(string name, float x, float y, float width, float height, bool trigger = false)
    {
        Collider2D box = Thing(name, x, y).AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    // The "Attack" clip: the strike lands at 0.2 s, the swing ends at 0.4 s.
    static void Events(GameObject go, string strike, string end)
    {
        go.AddComponent<Animator>().clips["Attack"] = new[] { (0.2f, strike), (0.4f, end) };
    }
}
