// The editor's and the engine's part: builds the scene that the scripts look up, with fields set
// before Awake as the editor does, and drags the ship as a finger would.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build must run before the first Engine.Step. The scripts reach each other through INSTANCE
/// fields set in Awake, so the order in which objects are activated at the end of Build matters.
/// </summary>
public static class Scene
{
    /// <summary>Empties the scene, saves the level and builds the scene anew, all active.</summary>
    public static void Build(int level)
    {
        // Reset and DeleteAll come first so that a second Build keeps no objects, tweens or saved
        // values. Level is then the only saved key, and GetInt returns its default for Heart,
        // StatusBullet and IdBullet.
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Level", level);
        GameObject camera = new GameObject("Main Camera");
        // The camera stays at the origin. With the stub's 1080x1920 pixels and size 5, a touch at
        // x 540 maps to world x 0.
        Camera.main = camera.AddComponent<Camera>();
        new GameObject("Box").transform.position = new Vector3(2.15f, 1);
        // Paths on screen, from the upper left, down through the middle and up to the centre.
        Paths("PathsEnemy", 8, k => new[] { new Vector3(-2.4f, 4.6f - 0.2f * k), new Vector3(1.8f - 0.3f * k, 1.5f - 0.2f * k), new Vector3(-1.5f + 0.2f * k, -3 + 0.3f * k), new Vector3(0.5f, 2) });
        // There are two auto-enemy paths, each a straight run down to (2, -1): k 0 starts at (-2,
        // 3) and k 1 at (-2, 2).
        Paths("PathsAutoEnemy", 2, k => new[] { new Vector3(-2, 3 - k), new Vector3(2, -1) });
        // Boss path k 0 runs right to left and dips to y 2.8 in the middle. Path k 1 runs left to
        // right and rises to y 4.
        Paths("PathsBoss", 2, k => new[] { new Vector3(2 - 4 * k, 3.5f), new Vector3(0, 2.8f + 1.2f * k), new Vector3(-2 + 4 * k, 3.5f) });

        // This one enemy bullet prefab is shared by every enemy and fills two of the boss's four
        // bullet slots.
        GameObject dan = Prefab("DanEnemy", "DanEnemy", 0.15f, 0.3f);
        dan.AddComponent<DanEnemyControl>();
        List<GameObject> items = new List<GameObject>();
        for (int i = 0; i < 12; i++)
        {
            GameObject item = Prefab("Item" + i, i < 8 ? "ItemQua" : i < 11 ? "PowerItem" : "Shield", 0.4f, 0.4f);
            // Weapon items 0-7 carry ID 0-7, power items 8-10 Status 2-4; 11 is the shield.
            ItemDanControl control = item.AddComponent<ItemDanControl>();
            control.ID = i;
            // Item 9, for example, gets Status 3. It is tagged PowerItem because 9 is not below 8
            // but is below 11.
            control.Status = i - 6;
            items.Add(item);
        }

        // Managers and the other holders start inactive so that their fields are set before Awake
        // runs on activation.
        GameObject managers = Inactive("Managers");
        ManagerController controller = managers.AddComponent<ManagerController>();
        controller.PanelWin = Inactive("PanelWin");
        controller.PanelGameOver = Inactive("PanelGameOver");
        managers.AddComponent<AudioSource>();
        // Clips are named after the Sounds members in declaration order. They therefore match
        // PlaySoundEffect's (int)sound index when the members take the default values 0, 1, 2 and
        // so on.
        managers.AddComponent<ManagerSound>().ListSound = System.Enum.GetNames(typeof(Sounds)).Select(n => new AudioClip { name = n }).ToList();
        EffectController effects = managers.AddComponent<EffectController>();
        // Effects get width 0, so Prefab gives them no collider and they never raise trigger
        // messages.
        effects.EffectBullet = Prefab("EffectBullet", "Untagged", 0, 0);
        effects.EffectEnemyDie = Prefab("EffectEnemyDie", "Untagged", 0, 0);
        effects.EffectPlayerDie = Prefab("EffectPlayerDie", "Untagged", 0, 0);
        managers.AddComponent<BulletController>().BulletPrefab = Enumerable.Range(0, 8).Select(i =>
        {
            GameObject bullet = Prefab("Bullet" + i, "PlayerBullet", 0.15f, 0.4f);
            // Integer division pairs the weapons: bullets 0 and 1 deal 1, 2 and 3 deal 2, and so
            // on up to 6 and 7, which deal 4.
            bullet.AddComponent<BulletPlayer>().DamageBullet = 1 + i / 2;
            return bullet;
        }).ToList();

        GameObject spawner = Inactive("SpawnEnemy");
        spawner.transform.position = new Vector3(0, 3.5f);
        SpawnEnemy spawn = spawner.AddComponent<SpawnEnemy>();
        spawn.ListEnemy = new List<GameObject>();
        spawn.ScoreEnemy = new List<int>();
        spawn.EnemyPrefab = Enumerable.Range(0, 9).Select(i =>
        {
            GameObject enemy = Prefab("Enemy" + (i + 1), "enemy", 0.5f, 0.5f);
            EnemyController control = enemy.AddComponent<EnemyController>();
            control._typeEnemy = (EnemyController.TypeEnemy)i;
            // The score is read by name from EnemyConstant, so Enemy3 (i 2) gets ScoreEnemy3,
            // which is 30.
            control.ScoreEnemy = (int)typeof(EnemyConstant).GetField("ScoreEnemy" + (i + 1)).GetValue(null);
            control.DanEnemy = dan;
            control.ItemVatPhamDan = items;
            return enemy;
        }).ToList();
        spawn.Enemy = spawn.EnemyPrefab[0];
        GameObject bossPrefab = Prefab("Boss", "Boss", 1.6f, 1);
        Boss boss = bossPrefab.AddComponent<Boss>();
        boss.HealthBoss = 30;
        boss.ScoreBoss = 1000;
        // The plain bullet fills two of the four slots, so SpawnDanBoss's random pick fires it
        // half the time.
        boss.DanBoss = new List<GameObject> { dan, dan, Prefab("DanSong", "DanSong", 0.6f, 0.3f), Prefab("DanEnemyLaze", "DanEnemyLaze", 0.1f, 1) };
        // DanSong and the laser need their own mover. Slots 0 and 1 are the shared bullet, which
        // already has one.
        boss.DanBoss[2].AddComponent<DanEnemyControl>();
        boss.DanBoss[3].AddComponent<DanEnemyControl>();
        spawn.BossPrefab = new List<GameObject> { bossPrefab };

        GameObject ship = Inactive("Player");
        ship.tag = "Player";
        ship.transform.position = new Vector3(0, -3.5f);
        ship.AddComponent<SpriteRenderer>();
        // The box is the same size as the six ship sprites, 0.6 by 0.6.
        ship.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
        PlayerControler player = ship.AddComponent<PlayerControler>();
        player.Speed = 10;
        player.MaxHealth = 100;
        Sprite[] looks = Enumerable.Range(0, 6).Select(i => new Sprite(0.6f, 0.6f)).ToArray();
        player.Player1 = looks[0];
        player.Player2 = looks[1];
        player.Player3 = looks[2];
        player.Player4 = looks[3];
        player.Player5 = looks[4];
        player.Player6 = looks[5];
        // The flames are children of the ship, so they move, deactivate and are destroyed along
        // with it.
        GameObject[] fires = Enumerable.Range(1, 6).Select(i => Child("Fire" + i, ship)).ToArray();
        player.Fire1 = fires[0];
        player.Fire2 = fires[1];
        player.Fire3 = fires[2];
        player.Fire4 = fires[3];
        player.Fire5 = fires[4];
        player.Fire6 = fires[5];
        player.Shield = Child("Shield", ship);
        // The life markers are active root objects. Program counts the ones still activeSelf.
        player.mang1 = new GameObject("mang1");
        player.mang2 = new GameObject("mang2");
        player.mang3 = new GameObject("mang3");
        player.PlayerScoreText = new GameObject("ScoreText").AddComponent<Text>();
        player.PlayerScoreText.text = "0";

        GameObject area = Inactive("Area");
        // This 7 by 12 box is centred on the origin and covers x from -3.5 to 3.5 and y from -6 to
        // 6. Anything that stops overlapping it raises OnTriggerExit2D on both sides.
        area.AddComponent<BoxCollider2D>().size = new Vector2(7, 12);
        area.AddComponent<Destroy>();
        GameObject background = Inactive("Background");
        background.AddComponent<Image>();
        background.AddComponent<ScrollingMainBackground1>();
        GameObject api = Inactive("API");
        api.AddComponent<API>();
        api.AddComponent<GA>().Ga = api.AddComponent<GoogleAnalyticsV4>();

        // SpawnEnemy wakes before the ship, whose OnEnable reads its Level and BulletController.
        foreach (GameObject g in new[] { managers, spawner, ship, area, background, api }) g.SetActive(true);
    }

    /// <summary>The finger: down at the bottom centre, then swept left and right every 4 s.</summary>
    public static void Drag(float time, bool first)
    {
        // The sweep has a period of 4 s and spans pixels 40 to 1040. At t = 1 s, x is 1040, which
        // is world x ≈ 2.6; at t = 3 s, x is 40, which is world x ≈ -2.6.
        float x = 540 + 500 * Mathf.Sin(time * Mathf.PI / 2);
        // The first frame puts the finger down at the centre, and every later frame moves it.
        // Pixel y 300 maps to world y ≈ -3.44.
        Input.touches = new[] { new Touch { phase = first ? TouchPhase.Began : TouchPhase.Moved, position = new Vector2(first ? 540 : x, 300) } };
    }

    static GameObject Inactive(string name)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        return g;
    }

    /// <summary>A prefab: never in play itself, only copied.</summary>
    static GameObject Prefab(string name, string tag, float width, float height)
    {
        // Prefabs stay inactive. Their copies are made by Instantiate or Spawn, and they
        // themselves never run Awake or Update.
        GameObject g = Inactive(name);
        g.tag = tag;
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(width, height);
        // A width of 0 means no collider, so the object never takes part in contacts.
        if (width > 0) g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return g;
    }

    static void Paths(string name, int count, System.Func<int, Vector3[]> points)
    {
        GameObject paths = new GameObject(name);
        // Each child path k gets the waypoints that points(k) returns, and these are read through
        // DOTweenPath.wps.
        for (int k = 0; k < count; k++) Child(name + k, paths).AddComponent<DOTweenPath>().wps = points(k).ToList();
    }
}
