using UnityEngine;

/// <summary>
/// An enemy bullet: flies along its own down, so rotation 0 goes straight down and 90, 180 and
/// 270 the other ways.
/// </summary>
public class DanEnemyControl : MonoBehaviour
{
    public float Speed = 4;

    void Update()
    {
        transform.position += transform.rotation * Vector3.down * Speed * Time.deltaTime;
    }
}
