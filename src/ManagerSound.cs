/*
 * Plays sound effects: PlaySoundEffect plays, once, the ListSound clip at the Sounds value's index
 * on this object's AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerSound : MonoBehaviour
{
    public static ManagerSound INSTANCE;
    [Header("Clip theo thu tu cua Sounds")]
    public List<AudioClip> ListSound;
    private AudioSource _audio;

    private void Awake()
    {
        INSTANCE = this;
        _audio = GetComponent<AudioSource>();
    }

    public void PlaySoundEffect(Sounds sound)
    {
        _audio.PlayOneShot(ListSound[(int)sound]);
    }
}
