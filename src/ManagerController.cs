using UnityEngine;

/// <summary>
/// The state of the level being played and its end screens.
/// </summary>
public class ManagerController : MonoBehaviour
{
    public static ManagerController INSTANCE;
    public bool IsPlay, IsWin, IsLose;
    [Header("Bang thang va bang thua")]
    public GameObject PanelWin;
    public GameObject PanelGameOver;

    private void Awake()
    {
        INSTANCE = this;
    }

    /// <summary>
    /// Saves the next level and the ship's lives, power and weapon, so the next level starts with
    /// them, then shows an interstitial.
    /// </summary>
    public void ShowWin()
    {
        IsWin = true;
        PanelWin.SetActive(true);
        PlayerPrefs.SetInt("Level", SpawnEnemy.INSTANCE.Level + 1);
        PlayerPrefs.SetInt("Heart", PlayerControler.INSTANCE.Heart);
        PlayerPrefs.SetInt("StatusBullet", PlayerControler.INSTANCE.StatusBullet);
        PlayerPrefs.SetInt("IdBullet", PlayerControler.INSTANCE.IdBullet);
        ManagerAds.ShowAdmobFull();
    }

    public void ShowGameOver()
    {
        PanelGameOver.SetActive(true);
        ManagerAds.ShowAdmobFull();
    }
}
