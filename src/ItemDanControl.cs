using UnityEngine;

/// <summary>
/// An item dropped by a dead enemy; it falls until the ship eats it or it leaves the area.
/// </summary>
public class ItemDanControl : MonoBehaviour
{
    [Header("Vu khi 0-7")]
    public int ID;
    [Header("Suc manh 2-4")]
    public int Status;
    public float Speed = 1.5f;

    void Update()
    {
        transform.position += Vector3.down * Speed * Time.deltaTime;
    }
}
