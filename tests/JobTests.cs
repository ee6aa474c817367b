// One test for each thing the game does, through the scene that the example builds, then the rules
// those rest on. Frames are 0.02 s; random choices are pinned with Random.InitState.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share static singletons, the scene, the clock and PlayerPrefs, so they run one at a
/// time, as the assembly attribute above requires. Each test that touches the scene starts by
/// calling Build.
/// </summary>
public class JobTests
{
    /// <summary>
    /// These are properties, so each read returns whatever INSTANCE holds at that moment. This
    /// matters in tests that call Build more than once.
    /// </summary>
    static SpawnEnemy Spawner => SpawnEnemy.INSTANCE;
    static PlayerControler Ship => PlayerControler.INSTANCE;
    static ManagerController Manager => ManagerController.INSTANCE;

    /// <summary>
    /// Seeds Random before the scene is built, so random choices made during building and running
    /// repeat from run to run.
    /// </summary>
    static void Build(int level, int seed = 1)
    {
        Random.InitState(seed);
        Scene.Build(level);
    }

    /// <summary>Steps the frames of the given seconds; with drag, the example's finger moves the ship.</summary>
    static void Run(float seconds, bool drag = false)
    {
        // Adding 0.5 before truncating rounds to the nearest frame count. If 0.54 / 0.02 comes out
        // just under 27 in float, it still gives 27 frames; 0.04 s gives 2.
        for (int i = 0; i < (int)(seconds / 0.02f + 0.5f); i++)
        {
            // Only the first frame of each call is flagged. With Run(1, true) in a loop, each
            // one-second call starts flagged anew.
            if (drag) Scene.Drag(Time.time, i == 0);
            Engine.Step(0.02f);
        }
    }

    /// <summary>
    /// Spawn is an extension on GameObject. The index is the enemy type minus one, so index 3 is
    /// the test's Enemy4 and index 7 is Enemy8.
    /// </summary>
    static EnemyController Enemy(int type, Vector3 position) =>
        Spawner.EnemyPrefab[type].Spawn(position, Quaternion.identity).GetComponent<EnemyController>();

    /// <summary>
    /// The copy of the item prefab at this index from the first enemy prefab's item list is placed
    /// on the ship. The next frame then registers the contact.
    /// </summary>
    static GameObject Item(int index) =>
        Object.Instantiate(Spawner.EnemyPrefab[0].GetComponent<EnemyController>().ItemVatPhamDan[index], Ship.transform.position, Quaternion.identity);

    /// <summary>
    /// Returns the name of the latest clip recorded in Played on the AudioSource of the Managers
    /// object.
    /// </summary>
    static string LastSound() => GameObject.Find("Managers").GetComponent<AudioSource>().Played.Last().name;

    /// <summary>Pins the next Random.Range(0, 40) to the value.</summary>
    static void Roll(int value) => Random.InitState(Enumerable.Range(0, 10000).First(s => new System.Random(s).Next(0, 40) == value));

    /// <summary>
    /// Expects start-up to put ManagerAds and PubNotification on the API object and to set the
    /// banner and push app IDs. It also expects exactly one screen view logged to
    /// GoogleAnalyticsV4.
    /// </summary>
    [Fact]
    public void StartUpServicesSetUpAdsPushAndAnalytics()
    {
        Build(1);
        Run(0.04f);
        GameObject api = GameObject.Find("API");
        Assert.NotNull(api.GetComponent<ManagerAds>());
        Assert.NotNull(api.GetComponent<PubNotification>());
        Assert.Equal("YOUR_ADMOB_BANNER_ID", AdMobAndroid.BannerId);
        Assert.Equal("YOUR_ONESIGNAL_APP_ID", OneSignal.AppId);
        Assert.Equal(new[] { "ban may  bay home" }, api.GetComponent<GoogleAnalyticsV4>().Screens);
    }

    /// <summary>
    /// Uses the static AdMobAndroid state without a scene. With nothing ready, ShowAdmobFull only
    /// requests an ad: InterstitialReady turns true and the shown count stays the same. With one
    /// ready, it shows it and a new one is ready again afterwards.
    /// </summary>
    [Fact]
    public void InterstitialIsRequestedWhenNoneIsReadyElseShownAndPreloaded()
    {
        AdMobAndroid.InterstitialReady = false;
        int shown = AdMobAndroid.InterstitialsShown;
        ManagerAds.ShowAdmobFull();
        Assert.Equal(shown, AdMobAndroid.InterstitialsShown);
        Assert.True(AdMobAndroid.InterstitialReady);
        ManagerAds.ShowAdmobFull();
        Assert.Equal(shown + 1, AdMobAndroid.InterstitialsShown);
        Assert.True(AdMobAndroid.InterstitialReady);
    }

    /// <summary>
    /// Level 30 gives 8 enemy paths, no boss path and 16 entries; for example, entry 13 is type 3
    /// at row 1, column 5. MaxScore is 8*50 + 8*40 = 720. Build(0) falls back to level 1 with
    /// MaxScore 160. From 1 to 60, a level with a boss path has one entry and any other has 16.
    /// </summary>
    [Fact]
    public void LevelLoadReadsThePathsTheMapAndTheScores()
    {
        Build(30);
        Assert.Equal(8, Spawner.VPathEnemy.Count);
        Assert.Empty(Spawner.VPathboss);
        Assert.Equal(16, Spawner.LstEnemyInfor.Count);
        EnemyInfor e = Spawner.LstEnemyInfor[13];
        Assert.Equal((3, 1, 5), (e.Loai, e.Row, e.Coll));
        Assert.Equal(new[] { 10, 20, 30, 40, 50, 60, 70, 80, 100 }, Spawner.ScoreEnemy);
        Assert.Equal(8 * 50 + 8 * 40, Spawner.MaxScore);
        Build(0);
        Assert.Equal(1, Spawner.Level);
        Assert.Equal(160, Spawner.MaxScore);
        for (int level = 1; level <= 60; level++)
        {
            Build(level);
            Assert.Equal(Spawner.VPathboss.Count > 0 ? 1 : 16, Spawner.LstEnemyInfor.Count);
        }
    }

    /// <summary>
    /// An enemy counts as slotted when it is within 0.01 of (Col*0.7 - 4.6, 3 - Row*0.7) in local
    /// space; for example, column 4, row 1 gives (-1.8, 2.3).
    /// </summary>
    static bool AtSlot(EnemyController e) =>
        (e.transform.localPosition - new Vector3(e.Col * 0.7f - 4.6f, 3 - e.Row * 0.7f)).magnitude < 0.01f;

    /// <summary>
    /// The ship is off, so no enemy is shot. After 27 frames two enemies are out, the first right
    /// of x 2 in column 0 and the second left of x -2 in column 4. After 0.7 s more, dem is 8 and
    /// row is 1. Nothing more comes in the next 4 s, and 1.2 s later dem is 16.
    /// </summary>
    [Fact]
    public void WavesSpawnInMirroredPairsRowByRowIntoTheirSlots()
    {
        Build(1);
        Ship.gameObject.SetActive(false);
        Run(0.54f);
        Assert.Equal(2, Spawner.dem);
        EnemyController right = Spawner.ListEnemy[0].GetComponent<EnemyController>(), left = Spawner.ListEnemy[1].GetComponent<EnemyController>();
        Assert.True(right.transform.position.x > 2 && left.transform.position.x < -2);
        Assert.Equal((0, 4), (right.Col, left.Col));
        Run(0.7f);
        Assert.Equal((8, 1), (Spawner.dem, Spawner.row));
        Run(4);
        Assert.Equal(8, Spawner.dem);
        Run(1.2f);
        Assert.Equal(16, Spawner.dem);
        // Runs up to the 9 s mark of Time.time rather than for a fixed span. The first enemy is
        // still off its slot then and on it 0.6 s later, and all are slotted by 16 s.
        Run(9.0f - Time.time);
        Assert.False(AtSlot(right));
        Run(0.6f);
        Assert.True(AtSlot(right));
        Run(16 - Time.time);
        Assert.All(Spawner.ListEnemy, g => Assert.True(AtSlot(g.GetComponent<EnemyController>())));
    }

    /// <summary>
    /// Dropping the last 4 of 16 entries leaves 12. After 12 s only the first 8 have spawned, yet
    /// EnemySum is 12.
    /// </summary>
    [Fact]
    public void APartialLastRowIsDropped()
    {
        Build(1);
        Ship.gameObject.SetActive(false);
        Spawner.LstEnemyInfor.RemoveRange(12, 4);
        Run(12);
        Assert.Equal(8, Spawner.dem);
        Assert.Equal(12, Spawner.EnemySum);
    }

    /// <summary>
    /// At level 20, prefab index 0 gets 6 health and score 10, and SetScore returns that score.
    /// </summary>
    [Fact]
    public void EnemyStatsComeFromTheLevelBand()
    {
        Build(20);
        EnemyController e = Enemy(0, new Vector3(1, 0));
        Assert.Equal((6, 10), (e.HealthEnemy, e.ScoreEnemy));
        Assert.Equal(10, e.SetScore());
    }

    /// <summary>
    /// Each tuple is (level, prefab index, expected health), taken on both sides of the band edges
    /// 16/17, 32/33 and 50/51. For example, index 8 has 12 at level 50 but 24 at level 51.
    /// </summary>
    [Fact]
    public void HealthBandsScaleByTypeAndLevel()
    {
        foreach ((int level, int type, int health) in new[] { (16, 8, 12), (17, 5, 8), (32, 4, 14), (33, 2, 20), (50, 8, 12), (51, 8, 24), (59, 6, 27) })
        {
            Build(level);
            Assert.Equal(health, Enemy(type, new Vector3(1, 0)).HealthEnemy);
        }
    }

    /// <summary>
    /// SpawnDanEnemy is called up to 20 times until a first volley exists, so a call that does not
    /// fire does not fail the test. The volley is four bullets at 0, 90, 180 and 270 degrees.
    /// </summary>
    [Fact]
    public void Enemy4FiresFourWaysAndEnemy5DoesNotFire()
    {
        Build(1);
        EnemyController e4 = Enemy(3, new Vector3(1, 2));
        for (int i = 0; i < 20 && GameObject.FindGameObjectsWithTag("DanEnemy").Length == 0; i++) e4.SpawnDanEnemy();
        GameObject[] dan = GameObject.FindGameObjectsWithTag("DanEnemy");
        Assert.Equal(new float[] { 0, 90, 180, 270 }, dan.Select(d => d.transform.eulerAngles.z).OrderBy(z => z));
        Run(0.5f);
        // From (1, 2), after 0.5 s one bullet is near y 0 and another near x 3, about 2 units
        // each, so roughly 4 units per second. Both are checked to 1 decimal place.
        Assert.Equal(0, dan[0].transform.position.y, 1);
        Assert.Equal(3, dan[1].transform.position.x, 1);
        EnemyController e5 = Enemy(4, new Vector3(-1, 2));
        // Twenty calls on Enemy5 add no bullet: the count stays at Enemy4's four.
        for (int i = 0; i < 20; i++) e5.SpawnDanEnemy();
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("DanEnemy").Length);
    }

    /// <summary>
    /// Once all enemies are slotted at 16 s, at each of 20, 30, 40, 50 and 60 s at least one enemy
    /// must be away from its slot.
    /// </summary>
    [Fact]
    public void AttackRunsFollowOneAnotherAndReturnToTheSlots()
    {
        Build(1);
        Ship.gameObject.SetActive(false);
        Run(16);
        Assert.All(Spawner.ListEnemy, g => Assert.True(AtSlot(g.GetComponent<EnemyController>())));
        for (int second = 20; second <= 60; second += 10)
        {
            Run(second - Time.time);
            Assert.Contains(Spawner.ListEnemy, g => !AtSlot(g.GetComponent<EnemyController>()));
        }
    }

    /// <summary>
    /// Weapon 5 at power 3 fires three Bullet5 clones side by side at x -0.25, 0 and 0.25, rounded
    /// to 2 places. At power 1, an index-1 enemy is placed at (0, -1.5), and frames step, at most
    /// 50, until its Status leaves 0. Expected: Status 1, health 4 down to 1, a hit effect and the
    /// SEnemyhit sound.
    /// </summary>
    [Fact]
    public void TheShipFiresItsWeaponAndABulletHitWearsAnEnemyDown()
    {
        Build(1);
        Run(0.02f);
        Ship.IdBullet = 5;
        Ship.StatusBullet = 3;
        Run(0.2f);
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("PlayerBullet");
        Assert.Equal(new[] { -0.25f, 0, 0.25f }, bullets.Select(b => (float)System.Math.Round(b.transform.position.x, 2)));
        Assert.All(bullets, b => Assert.Equal("Bullet5(Clone)", b.name));
        Ship.StatusBullet = 1;
        Run(0.8f);
        EnemyController e = Enemy(1, new Vector3(0, -1.5f));
        // The snapshot is taken before each step, so it still holds the bullet that hit in the
        // final frame. That bullet must be inactive, not destroyed.
        GameObject[] flying = bullets;
        for (int i = 0; i < 50 && e.Status == 0; i++)
        {
            flying = GameObject.FindGameObjectsWithTag("PlayerBullet");
            Run(0.02f);
        }
        Assert.Equal((1, 4 - 3), (e.Status, e.HealthEnemy));
        Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "EffectBullet(Clone)");
        Assert.Contains(GameObject.Find("Managers").GetComponent<AudioSource>().Played, c => c.name == "SEnemyhit");
        Assert.Contains(flying, b => b != null && !b.activeSelf);
    }

    /// <summary>
    /// With EndEnemy set and health 0, the next frame kills the enemy. Index 2 scores 30 and shows
    /// it as text, EnemySum goes from 16 to 15, isFly is set, and Roll(3) drops the item with ID 3.
    /// EnemyOut removes an enemy without scoring: EnemySum goes from 15 to 14 and the score stays
    /// at 30.
    /// </summary>
    [Fact]
    public void ADeadEnemyScoresDropsItsItemAndLeavesTheWave()
    {
        Build(1);
        Run(0.02f);
        EnemyController e = Enemy(2, new Vector3(1, 0));
        e.EndEnemy = true;
        e.HealthEnemy = 0;
        Roll(3);
        Run(0.02f);
        Assert.Equal((30, "30", 15), (Ship.PlayerScore, Ship.PlayerScoreText.text, Spawner.EnemySum));
        Assert.True(Spawner.isFly);
        Assert.False(e.gameObject.activeSelf);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("ItemQua").Single().GetComponent<ItemDanControl>().ID);
        EnemyController f = Enemy(0, new Vector3(-1, 0));
        f.EnemyOut();
        Assert.Equal((30, 14), (Ship.PlayerScore, Spawner.EnemySum));
        Assert.False(f.gameObject.activeSelf);
    }

    /// <summary>
    /// Counts pickups under all three pickup tags.
    /// </summary>
    static int Items() => new[] { "ItemQua", "PowerItem", "Shield" }.Sum(t => GameObject.FindGameObjectsWithTag(t).Length);

    /// <summary>
    /// Enemy8 maps roll 0 to Item1, roll 1 to Item3 and roll 10 to Item10. Roll 4 drops nothing, so
    /// the count stays at the three earlier items.
    /// </summary>
    [Fact]
    public void Enemy8MapsItsRollsToOtherItems()
    {
        Build(1);
        EnemyController e8 = Enemy(7, new Vector3(1, 0));
        foreach ((int roll, string item) in new[] { (0, "Item1(Clone)"), (1, "Item3(Clone)"), (10, "Item10(Clone)") })
        {
            Roll(roll);
            e8.SpawnItemVatPham();
            Assert.NotNull(GameObject.Find(item));
        }
        Roll(4);
        e8.SpawnItemVatPham();
        Assert.Equal(3, Items());
    }

    /// <summary>
    /// Plays under the example's drag, checking each second for at most 60, until the wave is
    /// cleared. On a win, EnemySum is -1 and PlayerPrefs hold level 2 with the ship's hearts and
    /// weapon. A second later an interstitial has been requested but not shown, because none was
    /// ready.
    /// </summary>
    [Fact]
    public void ClearingTheWaveWinsOnceSavesAndShowsTheInterstitial()
    {
        Build(1);
        AdMobAndroid.InterstitialReady = false;
        int shown = AdMobAndroid.InterstitialsShown;
        for (int i = 0; i < 60 && !Manager.IsWin; i++) Run(1, true);
        Assert.True(Manager.IsWin && Manager.PanelWin.activeSelf);
        Assert.Equal(-1, Spawner.EnemySum);
        Assert.Equal((2, Ship.Heart, Ship.StatusBullet, Ship.IdBullet), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Heart"), PlayerPrefs.GetInt("StatusBullet"), PlayerPrefs.GetInt("IdBullet")));
        Run(1);
        Assert.True(AdMobAndroid.InterstitialReady);
        Assert.Equal(shown, AdMobAndroid.InterstitialsShown);
    }

    /// <summary>
    /// Level 7 has two boss paths, no enemy paths and MaxScore 1000. Beating the boss under the
    /// drag scores exactly 1000, saves level 8 and has played SBulletEnemy.
    /// </summary>
    [Fact]
    public void TheBossFliesFiresAndItsDeathWins()
    {
        Build(7);
        Assert.Equal((2, 0), (Spawner.VPathboss.Count, Spawner.VPathEnemy.Count));
        Assert.Equal(1000, Spawner.MaxScore);
        for (int i = 0; i < 60 && !Manager.IsWin; i++) Run(1, true);
        Assert.True(Manager.IsWin);
        Assert.Equal(1000, Ship.PlayerScore);
        Assert.Equal(8, PlayerPrefs.GetInt("Level"));
        Assert.Contains(GameObject.Find("Managers").GetComponent<AudioSource>().Played, c => c.name == "SBulletEnemy");
    }

    /// <summary>
    /// Sets Input.touches to one touch at screen (x, 300).
    /// </summary>
    static void Touch(TouchPhase phase, float x) => Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, 300) } };

    /// <summary>
    /// Level 15 shows Player2 and only the second flame, and reads the PlayerPrefs set before its
    /// first frame into IdBullet, StatusBullet and Heart. Moving the touch 200 pixels right over 1
    /// s puts the ship near x 1.04, to 1 decimal place.
    /// </summary>
    [Fact]
    public void TheShipLooksByLevelLoadsItsSavesAndFollowsTheDrag()
    {
        Build(15);
        PlayerPrefs.SetInt("IdBullet", 3);
        PlayerPrefs.SetInt("StatusBullet", 2);
        PlayerPrefs.SetInt("Heart", 2);
        Touch(TouchPhase.Began, 540);
        Run(0.02f);
        Assert.Same(Ship.Player2, Ship.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(new[] { false, true, false, false, false, false }, new[] { Ship.Fire1, Ship.Fire2, Ship.Fire3, Ship.Fire4, Ship.Fire5, Ship.Fire6 }.Select(f => f.activeSelf));
        Assert.Equal((3, 2, 2), (Ship.IdBullet, Ship.StatusBullet, Ship.Heart));
        Touch(TouchPhase.Moved, 740);
        Run(1);
        Assert.Equal(1.04f, Ship.transform.position.x, 1);
    }

    /// <summary>
    /// After the second move, 1500 pixels right, x has not changed, so the first move of 500
    /// already reached the limit, which lies below 2.8125.
    /// </summary>
    [Fact]
    public void TheDragKeepsTheShipInsideTheView()
    {
        Build(1);
        Touch(TouchPhase.Began, 540);
        Run(0.02f);
        Touch(TouchPhase.Moved, 1040);
        Run(1);
        float x = Ship.transform.position.x;
        Touch(TouchPhase.Moved, 2040);
        Run(1);
        Assert.Equal(x, Ship.transform.position.x);
        Assert.True(x < 2.8125f);
    }

    /// <summary>
    /// These are the enemy bullet prefab and the boss bullet prefab at index i, for use with Hit.
    /// </summary>
    static GameObject Dan => Spawner.EnemyPrefab[0].GetComponent<EnemyController>().DanEnemy;
    static GameObject BossDan(int i) => Spawner.BossPrefab[0].GetComponent<Boss>().DanBoss[i];

    /// <summary>
    /// Spawns the prefab on the ship and steps one frame so the contact is handled.
    /// </summary>
    static void Hit(GameObject prefab, bool shield = false)
    {
        Ship.shield = shield;
        prefab.Spawn(Ship.transform.position, Quaternion.identity);
        Run(0.02f);
    }

    /// <summary>
    /// With weapon 4 at power 3, one enemy bullet takes hearts from 3 to 2, hides the ship and the
    /// third life icon, and clears enemy bullets. After 1.04 s the ship is back at (0, -2.5),
    /// shielded, with weapon 0 at power 1. The shield is off 7 s later, and a new hit shields it
    /// again within 5 s.
    /// </summary>
    [Fact]
    public void AnEnemyBulletCostsALifeAndTheShipRespawnsShielded()
    {
        Build(1);
        Run(0.02f);
        Ship.IdBullet = 4;
        Ship.StatusBullet = 3;
        Hit(Dan);
        Assert.Equal(2, Ship.Heart);
        Assert.False(Ship.gameObject.activeSelf);
        Assert.Equal(new[] { true, true, false }, new[] { Ship.mang1, Ship.mang2, Ship.mang3 }.Select(m => m.activeSelf));
        Assert.Empty(GameObject.FindGameObjectsWithTag("DanEnemy"));
        Run(1.04f);
        Assert.True(Ship.gameObject.activeSelf && Ship.shield);
        Assert.Equal((0, -2.5f), (Ship.transform.position.x, Ship.transform.position.y));
        Assert.Equal((1, 0), (Ship.StatusBullet, Ship.IdBullet));
        Run(7);
        Assert.False(Ship.shield);
        Hit(Dan);
        Run(5);
        Assert.True(Ship.shield);
    }

    /// <summary>
    /// Heart stays at 3 for a hit while shielded, any hit while IsWin is set, and boss bullet 2.
    /// After 0.2 s of moving right, with the ship still left of x 0.5, boss bullet 3 costs a life.
    /// On fresh levels, touching an enemy body costs a life and takes EnemySum from 16 to 15, and
    /// touching the boss also costs a life.
    /// </summary>
    [Fact]
    public void WhatHitsTheShipAndWhatDoesNot()
    {
        Build(1);
        Run(0.02f);
        Hit(Dan, true);
        Manager.IsWin = true;
        Hit(Dan);
        Manager.IsWin = false;
        Hit(BossDan(2));
        Assert.Equal(3, Ship.Heart);
        Touch(TouchPhase.Began, 540);
        Run(0.02f);
        Touch(TouchPhase.Moved, 740);
        Run(0.2f);
        Assert.True(Ship.transform.position.x < 0.5f);
        Hit(BossDan(3));
        Assert.Equal(2, Ship.Heart);
        Build(1);
        Run(0.02f);
        Hit(Spawner.EnemyPrefab[0]);
        Assert.Equal((2, 15), (Ship.Heart, Spawner.EnemySum));
        Build(7);
        Run(0.02f);
        Hit(Spawner.BossPrefab[0]);
        Assert.Equal(2, Ship.Heart);
    }

    /// <summary>
    /// With one heart left, a hit hides all life icons and sets IsLose with its panel. It also
    /// resets PlayerPrefs to power 1, hearts 3 and weapon 0, overwriting the 5 set just before.
    /// Ship then compares equal to null, and an interstitial has been requested.
    /// </summary>
    [Fact]
    public void TheLastLifeLostIsGameOver()
    {
        Build(1);
        Run(0.02f);
        AdMobAndroid.InterstitialReady = false;
        GameObject[] icons = { Ship.mang1, Ship.mang2, Ship.mang3 };
        PlayerPrefs.SetInt("IdBullet", 5);
        Ship.Heart = 1;
        Hit(Dan);
        Assert.All(icons, m => Assert.False(m.activeSelf));
        Assert.True(Manager.IsLose && Manager.PanelGameOver.activeSelf);
        Assert.Equal((1, 3, 0), (PlayerPrefs.GetInt("StatusBullet"), PlayerPrefs.GetInt("Heart"), PlayerPrefs.GetInt("IdBullet")));
        Assert.True(Ship == null);
        Assert.True(AdMobAndroid.InterstitialReady);
    }

    /// <summary>
    /// Item index 6 sets weapon 6 and index 9 raises power to 3, both in one frame, with the SEat
    /// sound. Both pickups are destroyed.
    /// </summary>
    [Fact]
    public void PickUpsChangeTheWeaponAndItsPower()
    {
        Build(1);
        Run(0.02f);
        GameObject weapon = Item(6), power = Item(9);
        Run(0.02f);
        Assert.Equal((6, 3), (Ship.IdBullet, Ship.StatusBullet));
        Assert.True(weapon == null && power == null);
        Assert.Equal("SEat", LastSound());
    }

    /// <summary>
    /// Of three pickups on the ship, the ones forced to ID 9 or Status 1 leave weapon 0 at power 1,
    /// and one pickup remains. The shield item, placed 1 unit above the unshielded ship, turns the
    /// shield on within 0.6 s. It still holds 9.5 s later but is off 0.4 s after that.
    /// </summary>
    [Fact]
    public void PickUpsOutsideTheirRangeOrWhileShieldedChangeNothing()
    {
        Build(1);
        Run(0.02f);
        Item(0).GetComponent<ItemDanControl>().ID = 9;
        Item(8).GetComponent<ItemDanControl>().Status = 1;
        GameObject shield = Item(11);
        Run(0.02f);
        Assert.Equal((0, 1), (Ship.IdBullet, Ship.StatusBullet));
        Assert.Equal(1, Items());
        Ship.shield = false;
        Ship.Shield.SetActive(false);
        shield.transform.position = Ship.transform.position + new Vector3(0, 1);
        Run(0.6f);
        Assert.True(Ship.shield && Ship.Shield.activeSelf);
        Run(9.5f);
        Assert.True(Ship.shield);
        Run(0.4f);
        Assert.False(Ship.shield);
    }

    /// <summary>
    /// Both are placed at y -5.8. Within 0.5 s the item is destroyed, while boss bullet 2 remains.
    /// </summary>
    [Fact]
    public void LeavingTheAreaDestroysOnlyTheListedTags()
    {
        Build(1);
        Run(0.02f);
        GameObject item = Item(0), wave = BossDan(2).Spawn(new Vector3(0, -5.8f), Quaternion.identity);
        item.transform.position = new Vector3(0, -5.8f);
        Run(0.5f);
        Assert.True(item == null);
        Assert.True(wave != null);
    }

    /// <summary>
    /// After 1 s the background material's y offset is 0.5, to 3 decimal places.
    /// </summary>
    [Fact]
    public void TheBackgroundScrollsWithTime()
    {
        Build(1);
        Run(1);
        Assert.Equal(0.5f, GameObject.Find("Background").GetComponent<Image>().material.mainTextureOffset.y, 3);
    }

    /// <summary>
    /// Every Sounds value must play the clip named after it, checked by the last clip played.
    /// </summary>
    [Fact]
    public void EachSoundPlaysItsClip()
    {
        Build(1);
        foreach (Sounds sound in System.Enum.GetValues(typeof(Sounds)))
        {
            ManagerSound.INSTANCE.PlaySoundEffect(sound);
            Assert.Equal(sound.ToString(), LastSound());
        }
    }
}
