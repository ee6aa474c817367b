using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The boss of a boss level. It flies the SpawnEnemy.VPathboss paths one after another, fires its
/// bullets and takes player bullets as EnemyController does. Boss levels have no other win check,
/// so its death scores for the ship and calls ShowWin.
/// </summary>
public class Boss : MonoBehaviour
{
    public int HealthBoss;
    public int ScoreBoss;
    [Header("Thoi gian bay moi duong")]
    public float TimePath = 4;
    [Header("Dan cua boss")]
    public List<GameObject> DanBoss;
    private int _path;
    private Transform _trans;

    private void Awake()
    {
        _trans = transform;
    }

    private void Start()
    {
        InvokeRepeating("SpawnDanBoss", 2, 1.5f);
        BayTiep();
    }

    public int SetScore()
    {
        return ScoreBoss;
    }

    void BayTiep()
    {
        _trans.DOPath(SpawnEnemy.INSTANCE.VPathboss[_path], TimePath, PathType.CatmullRom, PathMode.TopDown2D).OnComplete(() =>
        {
            _path = (_path + 1) % SpawnEnemy.INSTANCE.VPathboss.Count;
            BayTiep();
        });
    }

    /// <summary>
    /// One bullet picked at random from DanBoss, straight down.
    /// </summary>
    public void SpawnDanBoss()
    {
        ManagerSound.INSTANCE.PlaySoundEffect(Sounds.SBulletEnemy);
        DanBoss[Random.Range(0, DanBoss.Count)].Spawn(_trans.position, Quaternion.Euler(0, 0, 0));
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerBullet")
        {
            Instantiate(EffectController.INSTANCE.EffectBullet, other.transform.position, other.transform.rotation);
            ManagerSound.INSTANCE.PlaySoundEffect(Sounds.SEnemyhit);
            if (HealthBoss > 0)
            {
                HealthBoss -= other.GetComponent<BulletPlayer>().DamageBullet;
            }
            other.gameObject.Recycle();
        }
    }

    void Update()
    {
        if (HealthBoss <= 0)
        {
            BossDie();
        }
    }

    void BossDie()
    {
        Instantiate(EffectController.INSTANCE.EffectEnemyDie, transform.position, transform.rotation);
        _trans.DOKill(false);
        CancelInvoke("SpawnDanBoss");
        PlayerControler.INSTANCE.PlayerScore += ScoreBoss;
        PlayerControler.INSTANCE.ShowDiem();
        ManagerController.INSTANCE.ShowWin();
        gameObject.Recycle();
    }
}
