using UnityEngine;

/// <summary>
/// Holds the effect prefabs that the ship and the enemies instantiate.
/// </summary>
public class EffectController : MonoBehaviour
{
    public static EffectController INSTANCE;
    public GameObject EffectBullet;
    public GameObject EffectEnemyDie;
    public GameObject EffectPlayerDie;

    private void Awake()
    {
        INSTANCE = this;
    }
}
