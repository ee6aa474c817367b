using UnityEngine;

/// <summary>
/// A bullet of the ship: flies up until it hits an enemy or leaves the area.
/// </summary>
public class BulletPlayer : MonoBehaviour
{
    public int DamageBullet = 1;
    public float Speed = 12;

    void Update()
    {
        transform.position += Vector3.up * Speed * Time.deltaTime;
    }
}
