/*
 * Runs one enemy through its life. On enable it sets health and score from the enemy type and the
 * saved level. DiChuyen or AutoDoMove then flies it along a path from
 * SpawnEnemy.INSTANCE.VPathEnemy with DOTween and settles it into a slot under the object named
 * Box. While it flies, a repeating "SpawnDanEnemy" timer may fire bullets. Player bullets lower
 * its health, and Update turns zero health into EnemyDie. EnemyDie adds score to
 * PlayerControler.INSTANCE, may drop an item, lowers SpawnEnemy.INSTANCE.EnemySum and recycles the
 * object. OnEnable must run before either movement method, because both parent to or aim at
 * _boxTrans.
 */
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Unity component for a single enemy. Several singletons are shared with it: SpawnEnemy.INSTANCE
/// supplies paths and the EnemySum and isFly flags, PlayerControler.INSTANCE takes score, and
/// EffectController and ManagerSound supply effects and sounds.
/// </summary>
public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Sets which way DiChuyen mirrors its path. When true the path's x values are kept; when false
    /// each x is negated, so the same path serves both sides of the screen. AutoDoMove ignores this
    /// flag.
    /// </summary>
    public bool IsLeft;

    /// <summary>
    /// Enemy kinds. They select the base health and score constants in OnEnable, the bullet pattern
    /// in SpawnDanEnemy and the drop table in SpawnItemVatPham.
    /// </summary>
    public enum TypeEnemy
    {
        Enemy1,
        Enemy2,
        Enemy3,
        Enemy4,
        Enemy5,
        Enemy6,
        Enemy7,
        Enemy8,
        Enemy9,
    }
    public TypeEnemy _typeEnemy;
    /// <summary>
    /// Bullet prefab spawned by SpawnDanEnemy at this enemy's position.
    /// </summary>
    public GameObject DanEnemy;
    /// <summary>
    /// Grid slot for AutoDoMove. The target local position is (Col * w - 4.6, -Row * h + 3), so
    /// columns grow to the right and rows grow downward.
    /// </summary>
    public int Row, Col;
    /// <summary>
    /// Remaining hit points. OnEnable resets it, each player bullet subtracts its DamageBullet, and
    /// Update calls EnemyDie as soon as it is zero or below.
    /// </summary>
    public int HealthEnemy;
    /// <summary>
    /// Points added to PlayerControler.INSTANCE.PlayerScore when this enemy dies.
    /// </summary>
    public int ScoreEnemy;
    /// <summary>
    /// Transform of the scene object named "Box". It is the formation parent and the space in which
    /// slot positions are given.
    /// </summary>
    private Transform _boxTrans;
    /// <summary>
    /// Counts hits taken while health was still above zero. It is incremented before changeStatus
    /// reads it.
    /// </summary>
    public int Status;
    /// <summary>
    /// Marks the last enemy of a wave. Its arrival in AutoDoMove, its death, or its exit through
    /// EnemyOut sets SpawnEnemy.INSTANCE.isFly to true.
    /// </summary>
    public bool EndEnemy;
    /// <summary>
    /// Transform cached in Awake, so every later tween and position read goes through this one
    /// reference.
    /// </summary>
    private Transform _trans;
    public Transform Target;
    public float Speed;
    /// <summary>
    /// Drop prefabs indexed directly by SpawnItemVatPham. The highest index used is 11, so the list
    /// needs at least 12 entries for every drop branch to work.
    /// </summary>
    public List<GameObject> ItemVatPhamDan;
    private void Awake()
    {
        // Awake runs before OnEnable and before any movement call, so _trans is set before
        // anything uses it.
        _trans = transform;
    }
    void OnEnable()
    {
        // The Box lookup is repeated on every enable, so a reused enemy picks up the current
        // scene's Box. If no object named "Box" exists, .transform throws here.
        _boxTrans = GameObject.Find("Box").transform;
        // The level comes from PlayerPrefs key "Level", which reads as 0 when the key is missing,
        // so this first tier applies. There are four tiers: below 17, 17 to 32, 33 to 50 and 51 to
        // 59. Only base values are used below 17. At level 60 or above no block matches, and
        // HealthEnemy and ScoreEnemy keep whatever they held before this enable.
        if (PlayerPrefs.GetInt("Level") < 17)
        {
            switch (_typeEnemy)
            {
                case TypeEnemy.Enemy1:
                    this.HealthEnemy = EnemyConstant.HealthEnemy1;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy1;
                    break;
                case TypeEnemy.Enemy2:
                    this.HealthEnemy = EnemyConstant.HealthEnemy2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy2;
                    break;
                case TypeEnemy.Enemy3:
                    this.HealthEnemy = EnemyConstant.HealthEnemy3;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy3;
                    break;
                case TypeEnemy.Enemy4:
                    this.HealthEnemy = EnemyConstant.HealthEnemy4;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy4;
                    break;
                case TypeEnemy.Enemy5:
                    this.HealthEnemy = EnemyConstant.HealthEnemy5;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy5;
                    break;
                case TypeEnemy.Enemy6:
                    this.HealthEnemy = EnemyConstant.HealthEnemy6;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy6;
                    break;
                case TypeEnemy.Enemy7:
                    this.HealthEnemy = EnemyConstant.HealthEnemy7;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy7;
                    break;
                case TypeEnemy.Enemy8:
                    this.HealthEnemy = EnemyConstant.HealthEnemy8;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy8;
                    break;
                case TypeEnemy.Enemy9:
                    this.HealthEnemy = EnemyConstant.HealthEnemy9;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy9;
                    break;
            }
        }
        // Second tier. Types 1 to 5 get double base health and types 6 to 9 keep base health.
        // Score never scales in any tier.
        if (PlayerPrefs.GetInt("Level") >= 17 && PlayerPrefs.GetInt("Level") < 33)
        {
            switch (_typeEnemy)
            {
                case TypeEnemy.Enemy1:
                    this.HealthEnemy = EnemyConstant.HealthEnemy1 * 2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy1;
                    break;
                case TypeEnemy.Enemy2:
                    this.HealthEnemy = EnemyConstant.HealthEnemy2 * 2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy2;
                    break;
                case TypeEnemy.Enemy3:
                    this.HealthEnemy = EnemyConstant.HealthEnemy3 * 2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy3;
                    break;
                case TypeEnemy.Enemy4:
                    this.HealthEnemy = EnemyConstant.HealthEnemy4 * 2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy4;
                    break;
                case TypeEnemy.Enemy5:
                    this.HealthEnemy = EnemyConstant.HealthEnemy5 * 2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy5;
                    break;
                case TypeEnemy.Enemy6:
                    this.HealthEnemy = EnemyConstant.HealthEnemy6;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy6;
                    break;
                case TypeEnemy.Enemy7:
                    this.HealthEnemy = EnemyConstant.HealthEnemy7;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy7;
                    break;
                case TypeEnemy.Enemy8:
                    this.HealthEnemy = EnemyConstant.HealthEnemy8;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy8;
                    break;
                case TypeEnemy.Enemy9:
                    this.HealthEnemy = EnemyConstant.HealthEnemy9;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy9;
                    break;
            }
        }
        // Third tier, with a multiplier per type. For example, Enemy3 at level 40 gets
        // HealthEnemy3 * 4, while Enemy9 stays at base health.
        if (PlayerPrefs.GetInt("Level") >= 33 && PlayerPrefs.GetInt("Level") < 51)
        {
            switch (_typeEnemy)
            {
                case TypeEnemy.Enemy1:
                    this.HealthEnemy = EnemyConstant.HealthEnemy1 * 3;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy1;
                    break;
                case TypeEnemy.Enemy2:
                    this.HealthEnemy = EnemyConstant.HealthEnemy2 * 3;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy2;
                    break;
                case TypeEnemy.Enemy3:
                    this.HealthEnemy = EnemyConstant.HealthEnemy3 * 4;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy3;
                    break;
                case TypeEnemy.Enemy4:
                    this.HealthEnemy = EnemyConstant.HealthEnemy4 * 4;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy4;
                    break;
                case TypeEnemy.Enemy5:
                    this.HealthEnemy = EnemyConstant.HealthEnemy5 * 3;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy5;
                    break;
                case TypeEnemy.Enemy6:
                    this.HealthEnemy = EnemyConstant.HealthEnemy6 * 2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy6;
                    break;
                case TypeEnemy.Enemy7:
                    this.HealthEnemy = EnemyConstant.HealthEnemy7 * 2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy7;
                    break;
                case TypeEnemy.Enemy8:
                    this.HealthEnemy = EnemyConstant.HealthEnemy8 * 2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy8;
                    break;
                case TypeEnemy.Enemy9:
                    this.HealthEnemy = EnemyConstant.HealthEnemy9;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy9;
                    break;
            }
        }
        // Fourth tier. Types 1 to 5 get four times base health, types 6 and 7 get three times, and
        // types 8 and 9 get twice.
        if (PlayerPrefs.GetInt("Level") >= 51 && PlayerPrefs.GetInt("Level") < 60)
        {
            switch (_typeEnemy)
            {
                case TypeEnemy.Enemy1:
                    this.HealthEnemy = EnemyConstant.HealthEnemy1 * 4;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy1;
                    break;
                case TypeEnemy.Enemy2:
                    this.HealthEnemy = EnemyConstant.HealthEnemy2 * 4;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy2;
                    break;
                case TypeEnemy.Enemy3:
                    this.HealthEnemy = EnemyConstant.HealthEnemy3 * 4;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy3;
                    break;
                case TypeEnemy.Enemy4:
                    this.HealthEnemy = EnemyConstant.HealthEnemy4 * 4;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy4;
                    break;
                case TypeEnemy.Enemy5:
                    this.HealthEnemy = EnemyConstant.HealthEnemy5 * 4;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy5;
                    break;
                case TypeEnemy.Enemy6:
                    this.HealthEnemy = EnemyConstant.HealthEnemy6 * 3;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy6;
                    break;
                case TypeEnemy.Enemy7:
                    this.HealthEnemy = EnemyConstant.HealthEnemy7 * 3;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy7;
                    break;
                case TypeEnemy.Enemy8:
                    this.HealthEnemy = EnemyConstant.HealthEnemy8 * 2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy8;
                    break;
                case TypeEnemy.Enemy9:
                    this.HealthEnemy = EnemyConstant.HealthEnemy9 * 2;
                    this.ScoreEnemy = EnemyConstant.ScoreEnemy9;
                    break;
            }
        }
    }

    /// <summary>
    /// Resets ScoreEnemy to the base constant for types 1 to 3 and returns it. For any other type
    /// the current ScoreEnemy is returned unchanged.
    /// </summary>
    public int SetScore()
    {
        switch (_typeEnemy)
        {
            case TypeEnemy.Enemy1:
                ScoreEnemy = EnemyConstant.ScoreEnemy1;
                break;
            case TypeEnemy.Enemy2:
                ScoreEnemy = EnemyConstant.ScoreEnemy2;
                break;
            case TypeEnemy.Enemy3:
                ScoreEnemy = EnemyConstant.ScoreEnemy3;
                break;
        }
        return this.ScoreEnemy;
    }
    /// <summary>
    /// Flies the enemy along path number pathindex, scaled into duration seconds, and then moves it
    /// into the local slot enPost under Box. The path must hold at least one point, because path[0]
    /// is read.
    /// </summary>
    public void DiChuyen(Vector3 enPost, int pathindex, float duration)
    {
        // Random.Range(0, 3) returns 0, 1 or 2, so firing starts two times in three. The first
        // shot comes after a whole 2 to 5 seconds, then one every 5 seconds.
        int rand = Random.Range(0, 3);
        if (rand != 0)
        {
            InvokeRepeating("SpawnDanEnemy", Random.Range(2, 6), 5);
        }

        // Reparenting to Box comes first, so enPost is later read as a local position under Box.
        _trans.SetParent(_boxTrans);
        // Kills any tween still running from an earlier use of this object without completing it,
        // so its OnComplete callbacks do not run and cannot move the enemy to an old slot.
        _trans.DOKill(false);
        // Copies the shared path point by point, so the x flip below changes only this enemy's
        // copy and not SpawnEnemy's data.
        Vector3[] path = new Vector3[SpawnEnemy.INSTANCE.VPathEnemy[pathindex].Count()];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = SpawnEnemy.INSTANCE.VPathEnemy[pathindex][i];
            path[i].x *= IsLeft ? 1 : -1;
        }

        // Places the enemy on the first point straight away, so the tween does not start from
        // wherever the object was left.
        _trans.position = path[0];
        // CatmullRom curves through every point, and SetLookAt with a small lookahead turns the
        // sprite to face along the path.
        _trans.DOPath(path, duration, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt(.01f).OnComplete(() =>
        {
            // The enemy first turns toward the slot's world position, using GetAngle on the
            // Box-space point converted to world space. The 1-second local move then follows. When
            // that move ends, the rotation is set to -90 degrees.
            _trans.eulerAngles = new Vector3(0, 0, GetAngle(_boxTrans.TransformPoint(enPost)));
            _trans.DOLocalMove(enPost, 1).OnComplete(() =>
            {
                _trans.rotation = Quaternion.Euler(0, 0, -90);
            });
            // Firing stops once the path ends, so an enemy waiting in its slot does not shoot from
            // this timer.
            CancelInvoke("SpawnDanEnemy");
        });
    }

    /// <summary>
    /// Returns the world-space angle in degrees from this enemy to point other, measured from the
    /// +x axis. For example, a point 1 unit right and 1 unit up gives atan2(1, 1), which is 45
    /// degrees.
    /// </summary>
    private float GetAngle(Vector2 other)
    {
        return Mathf.Atan2(other.y - _trans.position.y, other.x - _trans.position.x) * Mathf.Rad2Deg;
    }

    void Update()
    {
        // Death is checked every frame rather than in the hit handler, so any code that lowers
        // HealthEnemy also triggers EnemyDie. EnemyDie recycles the object, which stops further
        // calls while it is inactive.
        if (HealthEnemy <= 0)
        {
            EnemyDie();
            CancelInvoke("SpawnDanEnemy");
        }
    }

    /// <summary>
    /// Called by the InvokeRepeating timer. The shot sound plays on every call, even when no bullet
    /// spawns or the type has no pattern.
    /// </summary>
    public void SpawnDanEnemy()
    {
        ManagerSound.INSTANCE.PlaySoundEffect(Sounds.SBulletEnemy);
        // Random.Range(0, 4) returns 0 to 3, and rand < 2 passes half the time. Types 5 to 9 have
        // no case, so they never shoot here.
        int rand = Random.Range(0, 4);
        switch (_typeEnemy)
        {
            case TypeEnemy.Enemy1:
                if (rand < 2)
                {
                    this.DanEnemy.Spawn(transform.position, Quaternion.Euler(0, 0, 0));
                }
                break;
            case TypeEnemy.Enemy2:
                if (rand < 2)
                {
                    this.DanEnemy.Spawn(transform.position, Quaternion.Euler(0, 0, 0));
                }
                break;
            case TypeEnemy.Enemy3:
                if (rand < 2)
                {
                    this.DanEnemy.Spawn(transform.position, Quaternion.Euler(0, 0, 0));
                }
                break;
            case TypeEnemy.Enemy4:
                if (rand < 2)
                {
                    this.DanEnemy.Spawn(transform.position, Quaternion.Euler(0, 0, 0));
                    // Enemy4 fires four bullets at 0, 90, 180 and 270 degrees, one in each
                    // direction, all from the same spot.
                    this.DanEnemy.Spawn(transform.position, Quaternion.Euler(0, 0, 90));
                    this.DanEnemy.Spawn(transform.position, Quaternion.Euler(0, 0, 180));
                    this.DanEnemy.Spawn(transform.position, Quaternion.Euler(0, 0, 270));
                }
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only colliders tagged "PlayerBullet" count. Anything else hitting this trigger is
        // ignored.
        if (other.tag == "PlayerBullet")
        {
            Instantiate(EffectController.INSTANCE.EffectBullet, other.transform.position, other.transform.rotation);
            ManagerSound.INSTANCE.PlaySoundEffect(Sounds.SEnemyhit);
            // Damage, Status and changeStatus apply only while health is still positive. A bullet
            // that lands after the killing hit, in the same frame before Update runs, still shows
            // its effect and is still removed.
            if (HealthEnemy > 0)
            {
                Status++;
                changeStatus();
                // The colliding object must carry a BulletPlayer component, because DamageBullet
                // is read from it. Health may go below zero, and Update treats any value of zero
                // or less as death.
                HealthEnemy -= other.GetComponent<BulletPlayer>().DamageBullet;
            }
            // The bullet is recycled on every hit, so one bullet can never damage more than one
            // enemy.
            other.gameObject.Recycle();
        }
    }

    public void changeStatus()
    {
        if (Status == 1)
        {
        }
        if (Status == 2)
        {
        }
    }

    /// <summary>
    /// Handles a kill. It spawns the death effect, stops movement, may drop an item, adds score,
    /// updates the spawner, and finally recycles this enemy.
    /// </summary>
    void EnemyDie()
    {
        Instantiate(EffectController.INSTANCE.EffectEnemyDie, transform.position, transform.rotation);
        // Kills the path and slot tweens without completing them, so their OnComplete callbacks
        // cannot run on a recycled object.
        _trans.DOKill(false);
        SpawnItemVatPham();
        PlayerControler.INSTANCE.PlayerScore += this.ScoreEnemy;
        // ShowDiem is called right after the score is added, so it sees the new total.
        PlayerControler.INSTANCE.ShowDiem();
        // Each enemy that leaves play decrements EnemySum once, here on death or in EnemyOut on
        // exit.
        SpawnEnemy.INSTANCE.EnemySum--;
        // If the last enemy of a wave dies before AutoDoMove's arrival callback has cleared
        // EndEnemy, isFly is set here instead.
        if (EndEnemy)
        {
            SpawnEnemy.INSTANCE.isFly = true;
        }
        CancelInvoke("SpawnDanEnemy");

        gameObject.Recycle();
    }


    /// <summary>
    /// Random.Range(0, 40) returns 0 to 39, and only listed values drop anything. The value chooses
    /// the ItemVatPhamDan index.
    /// </summary>
    public void SpawnItemVatPham()
    {
        int value = Random.Range(0, 40);
        switch (_typeEnemy)
        {
            // Values 0, 1, 2, 8 and 11 drop the item at the same index. That is 5 of 40 values, a
            // 12.5% drop chance.
            case TypeEnemy.Enemy1:
                if (value == 0)
                {
                    Instantiate(ItemVatPhamDan[0], transform.position, Quaternion.identity);
                }
                else if (value == 1)
                {
                    Instantiate(ItemVatPhamDan[1], transform.position, Quaternion.identity);
                }
                else if (value == 2)
                {
                    Instantiate(ItemVatPhamDan[2], transform.position, Quaternion.identity);
                }
                else if (value == 8)
                {
                    Instantiate(ItemVatPhamDan[8], transform.position, Quaternion.identity);
                }
                else if (value == 11)
                {
                    Instantiate(ItemVatPhamDan[11], transform.position, Quaternion.identity);
                }

                break;
            case TypeEnemy.Enemy2:
                if (value == 0)
                {
                    Instantiate(ItemVatPhamDan[0], transform.position, Quaternion.identity);
                }
                else if (value == 1)
                {
                    Instantiate(ItemVatPhamDan[1], transform.position, Quaternion.identity);
                }
                else if (value == 2)
                {
                    Instantiate(ItemVatPhamDan[2], transform.position, Quaternion.identity);
                }
                else if (value == 8)
                {
                    Instantiate(ItemVatPhamDan[8], transform.position, Quaternion.identity);
                }
                else if (value == 11)
                {
                    Instantiate(ItemVatPhamDan[11], transform.position, Quaternion.identity);
                }
                break;
            // Eight values drop the item at the same index, a 20% drop chance.
            case TypeEnemy.Enemy3:
                if (value == 0)
                {
                    Instantiate(ItemVatPhamDan[0], transform.position, Quaternion.identity);
                }
                else if (value == 1)
                {
                    Instantiate(ItemVatPhamDan[1], transform.position, Quaternion.identity);
                }
                else if (value == 2)
                {
                    Instantiate(ItemVatPhamDan[2], transform.position, Quaternion.identity);
                }
                else if (value == 3)
                {
                    Instantiate(ItemVatPhamDan[3], transform.position, Quaternion.identity);
                }
                else if (value == 8)
                {
                    Instantiate(ItemVatPhamDan[8], transform.position, Quaternion.identity);
                }
                else if (value == 9)
                {
                    Instantiate(ItemVatPhamDan[9], transform.position, Quaternion.identity);
                }
                else if (value == 10)
                {
                    Instantiate(ItemVatPhamDan[10], transform.position, Quaternion.identity);
                }
                else if (value == 11)
                {
                    Instantiate(ItemVatPhamDan[11], transform.position, Quaternion.identity);
                }
                break;
            // Eight values drop the item at the same index, a 20% drop chance. This type adds
            // index 4 and leaves out 10.
            case TypeEnemy.Enemy4:
                if (value == 0)
                {
                    Instantiate(ItemVatPhamDan[0], transform.position, Quaternion.identity);
                }
                else if (value == 1)
                {
                    Instantiate(ItemVatPhamDan[1], transform.position, Quaternion.identity);
                }
                else if (value == 2)
                {
                    Instantiate(ItemVatPhamDan[2], transform.position, Quaternion.identity);
                }
                else if (value == 3)
                {
                    Instantiate(ItemVatPhamDan[3], transform.position, Quaternion.identity);
                }
                else if (value == 4)
                {
                    Instantiate(ItemVatPhamDan[4], transform.position, Quaternion.identity);
                }
                else if (value == 8)
                {
                    Instantiate(ItemVatPhamDan[8], transform.position, Quaternion.identity);
                }
                else if (value == 9)
                {
                    Instantiate(ItemVatPhamDan[9], transform.position, Quaternion.identity);
                }
                else if (value == 11)
                {
                    Instantiate(ItemVatPhamDan[11], transform.position, Quaternion.identity);
                }
                break;
            case TypeEnemy.Enemy5:
                if (value == 0)
                {
                    if (value == 0)
                    {
                        Instantiate(ItemVatPhamDan[0], transform.position, Quaternion.identity);
                    }
                    else if (value == 1)
                    {
                        Instantiate(ItemVatPhamDan[1], transform.position, Quaternion.identity);
                    }
                    else if (value == 2)
                    {
                        Instantiate(ItemVatPhamDan[2], transform.position, Quaternion.identity);
                    }
                    else if (value == 3)
                    {
                        Instantiate(ItemVatPhamDan[3], transform.position, Quaternion.identity);
                    }
                    else if (value == 5)
                    {
                        Instantiate(ItemVatPhamDan[5], transform.position, Quaternion.identity);
                    }
                    else if (value == 6)
                    {
                        Instantiate(ItemVatPhamDan[6], transform.position, Quaternion.identity);
                    }
                    else if (value == 7)
                    {
                        Instantiate(ItemVatPhamDan[7], transform.position, Quaternion.identity);
                    }
                    else if (value == 8)
                    {
                        Instantiate(ItemVatPhamDan[8], transform.position, Quaternion.identity);
                    }
                    else if (value == 9)
                    {
                        Instantiate(ItemVatPhamDan[9], transform.position, Quaternion.identity);
                    }
                    else if (value == 10)
                    {
                        Instantiate(ItemVatPhamDan[10], transform.position, Quaternion.identity);
                    }
                    else if (value == 11)
                    {
                        Instantiate(ItemVatPhamDan[11], transform.position, Quaternion.identity);
                    }
                }
                break;
            case TypeEnemy.Enemy6:
                if (value == 0)
                {
                    if (value == 0)
                    {
                        Instantiate(ItemVatPhamDan[0], transform.position, Quaternion.identity);
                    }
                    else if (value == 1)
                    {
                        Instantiate(ItemVatPhamDan[3], transform.position, Quaternion.identity);
                    }
                    else if (value == 2)
                    {
                        Instantiate(ItemVatPhamDan[4], transform.position, Quaternion.identity);
                    }
                    else if (value == 3)
                    {
                        Instantiate(ItemVatPhamDan[5], transform.position, Quaternion.identity);
                    }
                    else if (value == 6)
                    {
                        Instantiate(ItemVatPhamDan[6], transform.position, Quaternion.identity);
                    }
                    else if (value == 7)
                    {
                        Instantiate(ItemVatPhamDan[7], transform.position, Quaternion.identity);
                    }
                    else if (value == 8)
                    {
                        Instantiate(ItemVatPhamDan[8], transform.position, Quaternion.identity);
                    }
                    else if (value == 9)
                    {
                        Instantiate(ItemVatPhamDan[9], transform.position, Quaternion.identity);
                    }
                    else if (value == 10)
                    {
                        Instantiate(ItemVatPhamDan[10], transform.position, Quaternion.identity);
                    }
                    else if (value == 11)
                    {
                        Instantiate(ItemVatPhamDan[11], transform.position, Quaternion.identity);
                    }
                }
                break;
            case TypeEnemy.Enemy7: //Enemy 7
                if (value == 0)
                {
                    if (value == 0)
                    {
                        Instantiate(ItemVatPhamDan[1], transform.position, Quaternion.identity);
                    }
                    else if (value == 1)
                    {
                        Instantiate(ItemVatPhamDan[3], transform.position, Quaternion.identity);
                    }
                    else if (value == 2)
                    {
                        Instantiate(ItemVatPhamDan[4], transform.position, Quaternion.identity);
                    }
                    else if (value == 3)
                    {
                        Instantiate(ItemVatPhamDan[5], transform.position, Quaternion.identity);
                    }
                    else if (value == 6)
                    {
                        Instantiate(ItemVatPhamDan[6], transform.position, Quaternion.identity);
                    }
                    else if (value == 7)
                    {
                        Instantiate(ItemVatPhamDan[7], transform.position, Quaternion.identity);
                    }
                    else if (value == 8)
                    {
                        Instantiate(ItemVatPhamDan[8], transform.position, Quaternion.identity);
                    }
                    else if (value == 9)
                    {
                        Instantiate(ItemVatPhamDan[9], transform.position, Quaternion.identity);
                    }
                    else if (value == 11)
                    {
                        Instantiate(ItemVatPhamDan[11], transform.position, Quaternion.identity);
                    }
                }
                break;
            // Here the value does not equal the index. Value 0 drops item 1, and values 1, 2 and 3
            // drop items 3, 4 and 5. That gives nine values in all, a 22.5% drop chance.
            case TypeEnemy.Enemy8:   //Enemy8
                if (value == 0)
                {
                    Instantiate(ItemVatPhamDan[1], transform.position, Quaternion.identity);
                }
                else if (value == 1)
                {
                    Instantiate(ItemVatPhamDan[3], transform.position, Quaternion.identity);
                }
                else if (value == 2)
                {
                    Instantiate(ItemVatPhamDan[4], transform.position, Quaternion.identity);
                }
                else if (value == 3)
                {
                    Instantiate(ItemVatPhamDan[5], transform.position, Quaternion.identity);
                }
                else if (value == 6)
                {
                    Instantiate(ItemVatPhamDan[6], transform.position, Quaternion.identity);
                }
                else if (value == 7)
                {
                    Instantiate(ItemVatPhamDan[7], transform.position, Quaternion.identity);
                }
                else if (value == 10)
                {
                    Instantiate(ItemVatPhamDan[10], transform.position, Quaternion.identity);
                }
                else if (value == 9)
                {
                    Instantiate(ItemVatPhamDan[9], transform.position, Quaternion.identity);
                }
                else if (value == 11)
                {
                    Instantiate(ItemVatPhamDan[11], transform.position, Quaternion.identity);
                }
                break;
            // Same table as Enemy8: values 0 to 3 map to items 1, 3, 4 and 5, and values 6, 7, 9,
            // 10 and 11 map to the same index.
            case TypeEnemy.Enemy9:      //Enemy9
                if (value == 0)
                {
                    Instantiate(ItemVatPhamDan[1], transform.position, Quaternion.identity);
                }
                else if (value == 1)
                {
                    Instantiate(ItemVatPhamDan[3], transform.position, Quaternion.identity);
                }
                else if (value == 2)
                {
                    Instantiate(ItemVatPhamDan[4], transform.position, Quaternion.identity);
                }
                else if (value == 3)
                {
                    Instantiate(ItemVatPhamDan[5], transform.position, Quaternion.identity);
                }
                else if (value == 6)
                {
                    Instantiate(ItemVatPhamDan[6], transform.position, Quaternion.identity);
                }
                else if (value == 7)
                {
                    Instantiate(ItemVatPhamDan[7], transform.position, Quaternion.identity);
                }
                else if (value == 10)
                {
                    Instantiate(ItemVatPhamDan[10], transform.position, Quaternion.identity);
                }
                else if (value == 9)
                {
                    Instantiate(ItemVatPhamDan[9], transform.position, Quaternion.identity);
                }
                else if (value == 11)
                {
                    Instantiate(ItemVatPhamDan[11], transform.position, Quaternion.identity);
                }
                break;

        }
    }

    /// <summary>
    /// Removes an enemy that leaves play without being killed. It gives no score, effect or drop,
    /// but updates EnemySum and isFly just as EnemyDie does.
    /// </summary>
    public void EnemyOut()
    {
        _trans.DOKill(false);
        SpawnEnemy.INSTANCE.EnemySum--;
        if (EndEnemy)
        {
            SpawnEnemy.INSTANCE.isFly = true;
        }
        CancelInvoke("SpawnDanEnemy");
        gameObject.Recycle();
    }

    /// <summary>
    /// Flies path number lane from SpawnEnemy.INSTANCE.VPathEnemy over a fixed 5 seconds, then
    /// moves to the grid slot set by Col, Row, w and h. The path is not mirrored, and the enemy is
    /// not reparented here, so _trans should already be under Box for the local move to land in Box
    /// space.
    /// </summary>
    public void AutoDoMove(int indexValue, float w, float h, int lane)
    {
        // InvokeRepeating is started only while the object is active. The first shot comes after a
        // whole 3 to 5 seconds, then one every 5 seconds.
        if (gameObject.activeInHierarchy)
        {
            InvokeRepeating("SpawnDanEnemy", Random.Range(3, 6), 5);
        }

        _trans.DOPath(SpawnEnemy.INSTANCE.VPathEnemy[lane], 5, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt(.01f).OnComplete(() =>
        {
            CancelInvoke("SpawnDanEnemy");
            // Example slot: with Col = 2, w = 1, Row = 1 and h = 0.8, the local target is (2 -
            // 4.6, -0.8 + 3), which is (-2.6, 2.2). The enemy turns toward that point's world
            // position before moving.
            _trans.eulerAngles = new Vector3(0, 0, GetAngle(_boxTrans.TransformPoint(new Vector3(this.Col * w, -Row * h) + new Vector3(-4.6f, 3, 0))));
            _trans.DOLocalMove(new Vector3(this.Col * w, -Row * h) + new Vector3(-4.6f, 3, 0), 1).OnComplete(() =>
            {
                _trans.rotation = Quaternion.Euler(0, 0, -90);
            });
            // The wave's last enemy sets isFly when it reaches its slot. EndEnemy is then cleared,
            // so a later EnemyDie or EnemyOut on the same enemy does not set isFly again.
            if (EndEnemy)
            {
                EndEnemy = false;
                SpawnEnemy.INSTANCE.isFly = true;
            }
        });
    }


    /// <summary>
    /// Cancels the firing timer whenever the object is disabled, including when it is recycled, so
    /// a reused enemy starts without an old timer.
    /// </summary>
    private void OnDisable()
    {
        CancelInvoke("SpawnDanEnemy");
    }
}
