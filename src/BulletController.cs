using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fires the ship's bullets every Delay seconds while the ship is active: the prefab of its weapon
/// (IdBullet 0-7), StatusBullet of them side by side.
/// </summary>
public class BulletController : MonoBehaviour
{
    public static BulletController INSTANCE;
    public float Delay = 0.2f;
    [Header("Dan theo IdBullet")]
    public List<GameObject> BulletPrefab;
    private float _time;

    private void Awake()
    {
        INSTANCE = this;
    }

    void Update()
    {
        PlayerControler player = PlayerControler.INSTANCE;
        if (player != null && player.gameObject.activeInHierarchy)
        {
            _time += Time.deltaTime;
            if (_time >= Delay)
            {
                _time = 0;
                for (int i = 0; i < player.StatusBullet; i++)
                {
                    // 0.25 apart, centred on the ship's nose.
                    Vector3 offset = new Vector3((i - (player.StatusBullet - 1) / 2f) * 0.25f, 0.5f);
                    BulletPrefab[player.IdBullet].Spawn(player.transform.position + offset, Quaternion.identity);
                }
                ManagerSound.INSTANCE.PlaySoundEffect(Sounds.SBulletPlayer);
            }
        }
    }
}
