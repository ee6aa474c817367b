/*
 * Scrolls the image's material texture vertically at a rate set by speed, endlessly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollingMainBackground1 : MonoBehaviour
{
    public float speed = 0.5f;

    void Update()
    {
        float move = Time.time * speed;
        GetComponent<Image>().material.mainTextureOffset = new Vector2(0, move);
    }
}
