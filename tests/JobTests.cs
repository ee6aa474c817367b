// One test a job of ../shared/JOBS.md through the scene that the example builds, then the rules
// the jobs rest on. Frames are 0.02 s; random choices are pinned with Random.InitState.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static SpawnEnemy Spawner => SpawnEnemy.INSTANCE;
    static PlayerControler Ship => PlayerControler.INSTANCE;
    static ManagerController Manager => ManagerController.INSTANCE;

    static void Build(int level, int seed = 1)
    {
        Random.InitState(seed);
        Scene.Build(level);
    }

    /// <summary>Steps the frames of the given seconds; with drag, the example's finger moves the ship.</summary>
    static void Run(float seconds, bool drag = false)
    {
        for (int i = 0; i < (int)(seconds / 0.02f + 0.5f); i++)
        {
            if (drag) Scene.Drag(Time.time, i == 0);
            Engine.Step(0.02f);
        }
    }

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

    static bool AtSlot(EnemyController e) =>
        (e.transform.localPosition - new Vector3(e.Col * 0.7f - 4.6f, 3 - e.Row * 0.7f)).magnitude < 0.01f;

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
        Run(9.0f - Time.time);
        Assert.False(AtSlot(right));
        Run(0.6f);
        Assert.True(AtSlot(right));
        Run(16 - Time.time);
        Assert.All(Spawner.ListEnemy, g => Assert.True(AtSlot(g.GetComponent<EnemyController>())));
    }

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

    static void Touch(TouchPhase phase, float x) => Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, 300) } };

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

    static GameObject Dan => Spawner.EnemyPrefab[0].GetComponent<EnemyController>().DanEnemy;
    static GameObject BossDan(int i) => Spawner.BossPrefab[0].GetComponent<Boss>().DanBoss[i];
}
