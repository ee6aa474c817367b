/*
 * Builds a level's enemy formation from a JSON map resource, flies the enemies into grid slots
 * along tween paths, and later sends random enemies on dives. Awake picks up the saved level,
 * copies waypoint arrays from scene DOTweenPath objects, fills the per-prefab score table, and
 * then parses the map. The map must be read after the score table exists, because each entry's
 * score is looked up by prefab index. Start sizes the grid from a sprite and starts spawning.
 * Update watches the remaining counts to show the win screen once.
 */
using DG.Tweening;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpawnEnemy : MonoBehaviour
{
   /// <summary>
   /// Assigned in Awake, so other scripts can reach the spawner only after this object has woken.
   /// </summary>
   public static SpawnEnemy INSTANCE;
    [Header("List duong bay cua enemy")]
    public List<Vector3[]> VPathEnemy;
    [Header("List duong bay cua boss")]
    public List<Vector3[]> VPathboss;
    /// <summary>
    /// Waypoints from every child of "PathsAutoEnemy", loaded on every level regardless of boss
    /// status.
    /// </summary>
    public List<Vector3[]> AutoPath;
    public List<GameObject> ListEnemy;
    [Header("List cac prefab enemy")]
    public List<GameObject> EnemyPrefab;
    [Header("List cac prefab Boss")]
    public List<GameObject> BossPrefab;
    /// <summary>
    /// One score per prefab, in prefab list order, so an entry's Loai indexes both this list and
    /// the prefab list.
    /// </summary>
    public List<int> ScoreEnemy;
    public int Level;
    public int MaxScore;
    public int EnemySum = 0;
    public int BossSum;
    /// <summary>
    /// Current spawn cursor: row counts rows already spawned, and coll runs 0..3 within the row.
    /// </summary>
    public int row;
    public int coll ;
    /// <summary>
    /// Incremented once per enemy spawned by SpawnFromFile, two per call.
    /// </summary>
    public int dem;
    int path;
    int EnemySpeed;
    float width;
    float height;
    public GameObject Enemy;
    public bool isFly;
    public List<EnemyInfor> LstEnemyInfor;
    /// <summary>
    /// Each DOTweenPath's wps list is copied into a plain Vector3 array, so the enemy code gets
    /// fixed waypoint arrays.
    /// </summary>
    private void Awake()
    {
        INSTANCE = this;
        Level = PlayerPrefs.GetInt("Level", 1);
        VPathEnemy = new List<Vector3[]>();
        VPathboss = new List<Vector3[]>();
        AutoPath = new List<Vector3[]>();
        Transform PathsAuto = GameObject.Find("PathsAutoEnemy").transform;
        foreach (Transform child in PathsAuto)
        {
            DOTweenPath doPath = child.GetComponent<DOTweenPath>();
            Vector3[] p = new Vector3[doPath.wps.Count];

            for (int i = 0; i < doPath.wps.Count; i++)
            {
                p[i] = doPath.wps[i];
            }
            AutoPath.Add(p);
        }
        // Levels 7, 17, 25, 33, 42, 51 and 60 are boss levels. The same set is tested again below,
        // in Update and in spawnEnemy2.
        if (Level == 7 || Level == 17 || Level == 25 || Level == 33 || Level == 42 || Level == 51 || Level == 60)
        {
            Transform PathsEnemy = GameObject.Find("PathsBoss").transform;
            foreach (Transform child in PathsEnemy)
            {
                DOTweenPath doPath = child.GetComponent<DOTweenPath>();
                Vector3[] p = new Vector3[doPath.wps.Count];

                for (int i = 0; i < doPath.wps.Count; i++)
                {
                    p[i] = doPath.wps[i];
                }
                VPathboss.Add(p);
            }
        }
        else
        {
            Transform PathsEnemy = GameObject.Find("PathsEnemy").transform;
            foreach (Transform child in PathsEnemy)
            {
                DOTweenPath doPath = child.GetComponent<DOTweenPath>();
                Vector3[] p = new Vector3[doPath.wps.Count];

                for (int i = 0; i < doPath.wps.Count; i++)
                {
                    p[i] = doPath.wps[i];
                }
                VPathEnemy.Add(p);
            }

        }
        if (Level <= 0)
        {
            Level = 1;
        }
        if (Level != 7 && Level != 17 && Level != 25 && Level != 33 && Level != 42 && Level != 51 && Level != 60)
        {
            // Must run before ReadJsonMap, which indexes ScoreEnemy while summing MaxScore.
            ScoreOfEnemy();
        }
        else
        {
            ScoreOfBoss();
        }
        ReadJsonMap(Level);
    }
    private void Start()
    {
        // Start runs after Awake, so LstEnemyInfor already holds the parsed map here. Both
        // counters begin at the number of map entries.
        EnemySum = LstEnemyInfor.Count;
        BossSum = LstEnemyInfor.Count;
        // The grid cell is the sprite size plus 0.2 units of spacing on each axis.
        width = Enemy.GetComponent<SpriteRenderer>().sprite.bounds.size.x + 0.2f;
        height = Enemy.GetComponent<SpriteRenderer>().sprite.bounds.size.y + 0.2f;
        path = Random.Range(0, 4);
        spawnEnemy2();
    }
    private void Update()
    {
        if (Level != 7 && Level != 17 && Level != 25 && Level != 33 && Level != 42 && Level != 51 && Level != 60)
        {
            // Setting the counter to -1 after showing the win screen keeps the check from firing
            // again on later frames. The BossSum branch is reached only while EnemySum is
            // non-zero.
            if (EnemySum == 0)
            {
                print("win");
                ManagerController.INSTANCE.ShowWin();
                EnemySum = -1;
                
            }
            else if (BossSum == 0)
            {
                
                ManagerController.INSTANCE.ShowWin();
                BossSum = -1;
                
            }
        }
        if (isFly)
        {
            // isFly is cleared inside the dive coroutines once an enemy is sent. Until then a new
            // dive coroutine is started every frame.
            RandomEnemyBay();
        }
    }
    public void spawnEnemy2()
    {
        // Boss levels spawn the boss at once. Other levels pick a fly-in duration from the saved
        // level band and spawn a pair of enemies every 0.2 s after a 0.5 s delay. For example,
        // level 3 uses 8 and level 45 uses 5.
        switch (Level)
        {

            case 7:
                Invoke("SpawnBoss", 0);
                break;
            case 17:
                Invoke("SpawnBoss", 0);
                break;
            case 25:
                Invoke("SpawnBoss", 0);
                break;
            case 33:
                Invoke("SpawnBoss", 0);
                break;
            case 42:
                Invoke("SpawnBoss", 0);
                break;
            case 51:
                Invoke("SpawnBoss", 0);
                break;
            case 60:
                Invoke("SpawnBoss", 0);
                break;
            default:
                if (PlayerPrefs.GetInt("Level") < 7)
                {
                    
                    EnemySpeed = 8;
                    InvokeRepeating("SpawnFromFile", 0.5f, 0.2f);
                }
                if (PlayerPrefs.GetInt("Level") < 17 && PlayerPrefs.GetInt("Level") > 7)
                {
                    EnemySpeed = 6;
                    InvokeRepeating("SpawnFromFile", 0.5f, 0.2f);
                }
                if (PlayerPrefs.GetInt("Level") > 17 && PlayerPrefs.GetInt("Level") < 25)
                {
                    EnemySpeed = 6;
                    InvokeRepeating("SpawnFromFile", 0.5f, 0.2f);
                }
                if (PlayerPrefs.GetInt("Level") > 25 && PlayerPrefs.GetInt("Level") < 33)
                {
                    EnemySpeed = 6;
                    InvokeRepeating("SpawnFromFile", 0.5f, 0.2f);
                }
                if (PlayerPrefs.GetInt("Level") > 33 && PlayerPrefs.GetInt("Level") < 42)
                {
                    EnemySpeed = 6;
                    InvokeRepeating("SpawnFromFile", 0.5f, 0.2f);
                }
                if (PlayerPrefs.GetInt("Level") > 42 && PlayerPrefs.GetInt("Level") < 51)
                {
                    EnemySpeed = 5;
                    InvokeRepeating("SpawnFromFile", 0.5f, 0.2f);
                }
                if (PlayerPrefs.GetInt("Level") > 51 && PlayerPrefs.GetInt("Level") < 60)
                {
                    EnemySpeed = 5;
                    InvokeRepeating("SpawnFromFile", 0.5f, 0.2f);
                }
                
                break;
        }


       
    }
    public void SpawnFromFile()
    {
        // Each call spawns two enemies from the same row: map index row*8+coll and that index plus
        // 4. For row 1 and coll 2, that is entries 10 and 14. Four calls therefore consume the
        // eight entries of one row.
        GameObject newEnemy = EnemyPrefab[LstEnemyInfor[row * 8 + coll].Loai].Spawn();
        dem++;
        EnemyController eneController = newEnemy.GetComponent<EnemyController>();
        eneController.Row = LstEnemyInfor[row * 8 + coll].Row;
        eneController.Col = LstEnemyInfor[row * 8 + coll].Coll;
        eneController.IsLeft = false;
        // Both enemies of the pair take the same path and duration. Only IsLeft differs.
        EnemyPath(eneController, new Vector3(-4.6f, 3, 0), path, EnemySpeed);
        GameObject newEnemy2 = EnemyPrefab[LstEnemyInfor[row * 8 + coll + 4].Loai].Spawn();
        dem++;
        EnemyController eneController2 = newEnemy2.GetComponent<EnemyController>();
        eneController2.IsLeft = true;
        eneController2.Row = LstEnemyInfor[row * 8 + coll + 4].Row;
        eneController2.Col = LstEnemyInfor[row * 8 + coll + 4].Coll;
        EnemyPath(eneController2, new Vector3(-4.6f, 3, 0), path, EnemySpeed);
        coll++;
        // At the end of a row, spawning pauses for 4 s through Waitting. A new path index is drawn
        // from the level's band, with an exclusive upper bound. For example, level 8 draws 2, 3 or
        // 4.
        if (coll >= 4)
        {
            row++;
            StartCoroutine(Waitting());
            coll = 0;
            if (Level <= 5)
            {
                path = Random.Range(0, 3);
            }
            else if (Level <= 10 && Level > 5)
            {
                path = Random.Range(2, 5);
            }
            else if (Level <= 15 && Level > 10)
            {
                path = Random.Range(5, 8);
            }
            else if (Level <= 20 && Level > 15)
            {
                path = Random.Range(4, 7);
            }
            else if (Level <= 25 && Level > 20)
            {
                path = Random.Range(0, 8);
            }
            else if (Level <= 30 && Level > 25)
            {
                path = Random.Range(0, 8);
            }
            else if (Level <= 60 && Level > 30)
            {
                path = Random.Range(0, 8);
            }
            // Integer division: 40 map entries give 5 rows. After the last row, repeated spawning
            // stops and the first dive is scheduled 10 s later.
            if (row >= LstEnemyInfor.Count / 8)
            {
                CancelInvoke("SpawnFromFile");
                Invoke("RandomEnemyBay", 10);
            }
        }
    }
 
    /// <summary>
    /// Stops the repeating spawn, then restarts it after 4 s only if unspawned rows remain.
    /// </summary>
    IEnumerator Waitting()
    {
        CancelInvoke("SpawnFromFile");
        yield return new WaitForSeconds(4f);
        if (row < LstEnemyInfor.Count / 8)
        {
            InvokeRepeating("SpawnFromFile", 0.5f, 0.2f);
        }
    }

    public void SpawnBoss()
    {
        // Spawned at the spawner's own position, using the map entry at the current cursor to
        // choose the boss prefab.
        BossPrefab[LstEnemyInfor[row * 8 + coll].Loai].Spawn(transform.position,transform.rotation);
        
    }
    void EnemyPath(EnemyController obj, Vector3 vitri, int pathIndex,float duration)
    {
        // Target slot is column times cell width to the right and row times cell height downward,
        // offset from (-4.6, 3). For example, Col 2, Row 1 and a 1.0 cell give (-2.6, 2).
        obj.DiChuyen(new Vector3(obj.Col * width, -obj.Row * height) + vitri, pathIndex, duration);
        ListEnemy.Add(obj.gameObject);

    }
    public void RandomEnemyBay()
    {
        // Values 0..5 (six in ten) choose the slow dive sequence, and 6..9 choose the quick one.
        int ran = Random.Range(0, 10);
        if (ran <= 5)
        {
            StartCoroutine(ExecuteAfterTime());
        }
        else
        {
            StartCoroutine(ExecuteAfterTime2());
        }
    }
    /// <summary>
    /// Sends four random enemies, one every 5 s. They share a pattern index from 0..3, and each
    /// draws its own lane from 0..2.
    /// </summary>
    IEnumerator ExecuteAfterTime()
    {
        int indexValue = Random.Range(0, 4);
        for (int i = 1; i <= 4; i++)
        {
            int lane = Random.Range(0, 3);
            if (EnemySum > 0)
            {
                int index = Random.Range(0, ListEnemy.Count);


                GameObject temp = ListEnemy[index];
                GameObject[] obj = GameObject.FindGameObjectsWithTag("enemy");
                // Destroyed Unity objects compare equal to null. Redrawing continues while the
                // pick is dead and more than one object tagged "enemy" exists.
                while (temp == null && obj.Count() > 1)
                {
                    index = Random.Range(0, ListEnemy.Count);
                    temp = ListEnemy[index];
                }
                if (temp != null)
                {
                    isFly = false;
                    if (i == 4)
                    {
                        // The fourth enemy of a sequence is flagged with EndEnemy.
                        temp.GetComponent<EnemyController>().EndEnemy = true;
                    }
                    temp.GetComponent<EnemyController>().AutoDoMove(indexValue, width, height, lane);
                }
                else
                    ListEnemy.RemoveAt(index);
            }
            else
                CancelInvoke("SpawnFromFile");
            yield return new WaitForSeconds(5f);
        }
    }
    /// <summary>
    /// Same as ExecuteAfterTime, except all four enemies share one lane from 0..1 and leave 0.15 s
    /// apart.
    /// </summary>
    IEnumerator ExecuteAfterTime2()
    {
        int lane = Random.Range(0, 2);
        int indexValue = Random.Range(0, 4);
        for (int i = 1; i <= 4; i++)
        {
            if (EnemySum > 0)
            {
                int index = Random.Range(0, ListEnemy.Count);


                GameObject temp = ListEnemy[index];
                GameObject[] obj = GameObject.FindGameObjectsWithTag("enemy");
                while (temp == null && obj.Count() > 1)
                {
                    index = Random.Range(0, ListEnemy.Count);
                    temp = ListEnemy[index];
                }
                if (temp != null)
                {
                    isFly = false;
                    if (i == 4)
                    {
                        temp.GetComponent<EnemyController>().EndEnemy = true;
                    }
                    temp.GetComponent<EnemyController>().AutoDoMove(indexValue, width, height, lane);
                }
                else
                    ListEnemy.RemoveAt(index);
            }
            else
                CancelInvoke("SpawnFromFile");
            yield return new WaitForSeconds(0.15f);
        }
    }
    IEnumerator Bay()
    {
        yield return new WaitForSeconds(5f);
    }
    /// <summary>
    /// Adds one score per prefab, in prefab order, so ScoreEnemy lines up with prefab indices.
    /// </summary>
    public void ScoreOfEnemy()
    {
        foreach(GameObject o in EnemyPrefab)
        {
            ScoreEnemy.Add(o.GetComponent<EnemyController>().SetScore());
        }
    }
    public void ScoreOfBoss()
    {
        foreach (GameObject o in BossPrefab)
        {
            ScoreEnemy.Add(o.GetComponent<Boss>().SetScore());
        }
    }
    public void ReadJsonMap(int level)
    {
        MaxScore = 0;
        LstEnemyInfor = new List<EnemyInfor>();
        // Loads the text asset "Map" plus the level number, for example "Map12" for level 12.
        string mapText = Resources.Load<TextAsset>("Map" + level).text;
        JSONNode data = JSON.Parse(mapText);
        // Only the objects of the first layer are read. Each object's name must parse as a prefab
        // index.
        var pointArray = data["layers"][0]["objects"].AsArray;
        foreach(JSONNode o in pointArray)
        {
            EnemyInfor einfo = new EnemyInfor();

            einfo.Loai = o["name"].AsInt;
            // Pixel coordinates are divided by 32 to get grid cells. For example, x = 96 gives
            // Coll 3 and y = 64 gives Row 2.
            einfo.Row = o["y"].AsInt / 32;
            einfo.Coll = o["x"].AsInt / 32;
            LstEnemyInfor.Add(einfo);
            // MaxScore accumulates the score of every enemy on the map. For example, two entries
            // whose prefabs score 10 and 20 give 30.
            MaxScore += ScoreEnemy[einfo.Loai];

        }
    }
}
/// <summary>
/// One map entry: the prefab index and the grid cell it is sent to.
/// </summary>
public class EnemyInfor
{
    public int Loai;
    public int Row;
    public int Coll;

}
