/*
 * Drives the player ship: drag input moves it inside bounds taken from the camera, trigger
 * contacts with tagged objects change its bullet type, power, speed or shield, and hits cost
 * lives. Awake publishes the instance, Start loads saved bullet and life values, and OnEnable
 * picks the ship look by level and starts a timed shield. A lethal hit runs Mang, which disables
 * the object. It then either schedules ActivePlayer to re-enable it after one second or, when
 * lives run out, shows game over, resets the saved values and destroys the object. The shield flag
 * blocks damage and is switched off by HoiSinh or by the timer in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PlayerControler : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake so other scripts can reach the player without a reference; a later Awake
	/// overwrites it.
	/// </summary>
	public static PlayerControler INSTANCE;

	public GameObject Shield;
    /// <summary>
    /// While true, damage from enemies, bosses and enemy bullets is ignored; set by ActiveShield
    /// and HoiSinh, cleared by HoiSinh or after 10 seconds in Update.
    /// </summary>
    public bool shield;

    [Header("Toa do player")]
	private Vector2 oldPos, newPos, playerPos;
	private Vector3 move;
	/// <summary>
	/// Half-width and half-height of the orthographic camera view in world units, computed in Start
	/// and used to clamp movement.
	/// </summary>
	private float maxX, maxY;

	[Header("Toc do player")]
	public float Speed;
	/// <summary>
	/// Subtracted from Speed in the movement lerp; GiamSpeed sets it to 8 for six seconds, and
	/// Update eases it toward 0 by 0.001 per frame.
	/// </summary>
	private float slowSpeed;

	public int IdBullet, StatusBullet, Heart, MaxHealth, CurHealth, PlayerScore, HighScore;
	private float ratioHealth;
	public Text PlayerScoreText;


	public Vector2 VPlayerPos;

	/// các mạng
	public  GameObject mang1, mang2, mang3;

    public Sprite Player1;
    public Sprite Player2;
    public Sprite Player3;
    public Sprite Player4;
    public Sprite Player5;
    public Sprite Player6;

    public GameObject Fire1;
    public GameObject Fire2;
    public GameObject Fire3;
    public GameObject Fire4;
    public GameObject Fire5;
    public GameObject Fire6;
    /// <summary>
    /// Seconds the current shield has been up; reset to 0 whenever a shield starts.
    /// </summary>
    private float _timeShield;

    private void Awake()
	{
		INSTANCE = this;
	}

	void OnEnable()
	{
        // Each band of ten levels shows one sprite and exactly one Fire object, so level 10 uses
        // the first band and level 11 the second. Levels above 60 match no branch and keep the
        // current sprite and Fire objects.
        if(SpawnEnemy.INSTANCE.Level <= 10)
        {
            this.GetComponent<SpriteRenderer>().sprite = Player1;
            Fire1.SetActive(true);
            Fire2.SetActive(false);
            Fire3.SetActive(false);
            Fire4.SetActive(false);
            Fire5.SetActive(false);
            Fire6.SetActive(false);
        }
        else if(SpawnEnemy.INSTANCE.Level >= 11 && SpawnEnemy.INSTANCE.Level <= 20)
        {
            this.GetComponent<SpriteRenderer>().sprite = Player2;
            Fire1.SetActive(false);
            Fire2.SetActive(true);
            Fire3.SetActive(false);
            Fire4.SetActive(false);
            Fire5.SetActive(false);
            Fire6.SetActive(false);
        }
        else if(SpawnEnemy.INSTANCE.Level >= 21 && SpawnEnemy.INSTANCE.Level <= 30)
        {
            this.GetComponent<SpriteRenderer>().sprite = Player3;
            Fire1.SetActive(false);
            Fire2.SetActive(false);
            Fire3.SetActive(true);
            Fire4.SetActive(false);
            Fire5.SetActive(false);
            Fire6.SetActive(false);
        }
        else if(SpawnEnemy.INSTANCE.Level >= 31 && SpawnEnemy.INSTANCE.Level <= 40)
        {
            this.GetComponent<SpriteRenderer>().sprite = Player4;
            Fire1.SetActive(false);
            Fire2.SetActive(false);
            Fire3.SetActive(false);
            Fire4.SetActive(true);
            Fire5.SetActive(false);
            Fire6.SetActive(false);
        }
        else if(SpawnEnemy.INSTANCE.Level >= 41 && SpawnEnemy.INSTANCE.Level <= 50)
        {
            this.GetComponent<SpriteRenderer>().sprite = Player5;
            Fire1.SetActive(false);
            Fire2.SetActive(false);
            Fire3.SetActive(false);
            Fire4.SetActive(false);
            Fire5.SetActive(true);
            Fire6.SetActive(false);
        }
        else if(SpawnEnemy.INSTANCE.Level >= 51 && SpawnEnemy.INSTANCE.Level <= 60)
        {
            this.GetComponent<SpriteRenderer>().sprite = Player6;
            Fire1.SetActive(false);
            Fire2.SetActive(false);
            Fire3.SetActive(false);
            Fire4.SetActive(false);
            Fire5.SetActive(false);
            Fire6.SetActive(true);
        }

        // Every enable, including a respawn, begins with a seven-second shield.
        StartCoroutine(HoiSinh());
        BulletController.INSTANCE.Delay = 0.2f;
	}

	void Start()
	{
        // Saved values carry over between sessions; the defaults apply on the first run and after
        // Mang resets them on game over.
        StatusBullet = PlayerPrefs.GetInt("StatusBullet", 1);
        IdBullet     = PlayerPrefs.GetInt("IdBullet", 0);
		maxY = Camera.main.orthographicSize;
		// With orthographicSize 5 and aspect 0.5625, maxY is 5 and maxX is 2.8125.
		maxX = maxY * Camera.main.aspect;
		ManagerController.INSTANCE.IsPlay = true;
		Heart = PlayerPrefs.GetInt("Heart", 3);
		print("aaaa " + Heart);
		CurHealth = MaxHealth;
	}

	/// Tạo postion
	public Vector2 PlayerPos()
	{
		VPlayerPos = transform.position;
		return VPlayerPos;
	}

	void Update()
	{
		if (ManagerController.INSTANCE.IsPlay)
		{
			if (Input.touchCount > 0)
			{
				// A new touch anchors the drag to the finger's world point and the ship's current
				// position.
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					oldPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
					playerPos = transform.position;
				}
			}

			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
					Vector2 v2 = touchPos - oldPos;
					// playerPos accumulates finger movement, so the ship follows a relative drag
					// instead of jumping under the finger.
					playerPos = playerPos + v2;
					// Targets outside the view, or within one unit of the top, are not applied,
					// but playerPos keeps the overshoot, so dragging back must first cancel it.
					if (playerPos.x < maxX && playerPos.x> -maxX && playerPos.y < (maxY-1)  && playerPos.y > -maxY)
					{
						move = playerPos;
						// Eases toward the target; with Speed 10 and slowSpeed 8 the lerp factor
						// is 2 × deltaTime, so a slowed ship trails the finger.
						this.transform.position = Vector2.Lerp(this.transform.position,move,Time.deltaTime*(Speed-slowSpeed));
					}

					oldPos = touchPos;
				}
			}

			slowSpeed = Mathf.MoveTowards(slowSpeed,0,0.001f);
		}
        // The shield timer runs whether or not IsPlay is set.
        if(shield == true)
        {
            _timeShield += Time.deltaTime;
            if(_timeShield > 10)
            {
                shield = false;
                Shield.SetActive(false);
            }
        }
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Each handler checks the tag itself, so only the matching one acts on a contact.
		PlayerChamEnemy(other);
		PlayerChamBoss(other);
		PlayerChamDanEnemy(other);
		PlayerChamQua(other);
	}

    private void PlayerChamQua(Collider2D other)
    {
        if (other.gameObject.tag == "ItemQua")
        {
            // Cancels a running HoiSinh or GiamSpeed. Their closing steps then never run, which
            // leaves the shield to the 10-second timer in Update and slowSpeed to its per-frame
            // decay.
            StopAllCoroutines();
            ManagerSound.INSTANCE.PlaySoundEffect(Sounds.SEat);
            // IDs 0 to 7 set the matching bullet type and reset the fire delay; any other ID
            // changes nothing, but the item is still destroyed.
            if (other.gameObject.GetComponent<ItemDanControl>().ID == 0)
            {
                IdBullet = 0;
                BulletController.INSTANCE.Delay = 0.2f;
            }
            else if (other.gameObject.GetComponent<ItemDanControl>().ID == 1)
            {
                IdBullet = 1;
                BulletController.INSTANCE.Delay = 0.2f;
            }
            else if (other.gameObject.GetComponent<ItemDanControl>().ID == 2)
            {
                IdBullet = 2;
                BulletController.INSTANCE.Delay = 0.2f;
            }
            else if (other.gameObject.GetComponent<ItemDanControl>().ID == 3)
            {
                IdBullet = 3;
                BulletController.INSTANCE.Delay = 0.2f;
            }
            else if (other.gameObject.GetComponent<ItemDanControl>().ID == 4)
            {
                IdBullet = 4;
                BulletController.INSTANCE.Delay = 0.2f;
            }
            else if (other.gameObject.GetComponent<ItemDanControl>().ID == 5)
            {
                IdBullet = 5;
                BulletController.INSTANCE.Delay = 0.2f;
            }
            else if (other.gameObject.GetComponent<ItemDanControl>().ID == 6)
            {
                IdBullet = 6;
                BulletController.INSTANCE.Delay = 0.2f;
            }
            else if (other.gameObject.GetComponent<ItemDanControl>().ID == 7)
            {
                IdBullet = 7;
                BulletController.INSTANCE.Delay = 0.2f;
            }

            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "PowerItem")
        {
            StopAllCoroutines();
            ManagerSound.INSTANCE.PlaySoundEffect(Sounds.SEat);
            // Status values 2 to 4 set bullet power; any other value leaves StatusBullet as it is.
            if (other.gameObject.GetComponent<ItemDanControl>().Status == 2)
            {
                StatusBullet = 2;
            }
            else if (other.gameObject.GetComponent<ItemDanControl>().Status == 3)
            {
                StatusBullet = 3;
            }
            else if (other.gameObject.GetComponent<ItemDanControl>().Status == 4)
            {
                StatusBullet = 4;
            }

            Destroy(other.gameObject);
        }
        else if(other.tag == "Shield")
        {
            // The shield item is not destroyed, and touching it while shielded does not restart
            // the timer.
            if(shield == false)
            {
                ActiveShield();
            }
        }
    }

    public void ActiveShield()
    {
        _timeShield = 0;
        Shield.SetActive(true);
        shield = true;
    }

	private void PlayerChamDanEnemy(Collider2D other)
	{
		if (ManagerController.INSTANCE.IsWin == false)
		{
            if (shield == false)
            {
                // Regular bullets cost a life and return to the pool, slowing shots only reduce
                // speed, and laser hits cost a life while the laser stays.
                if (other.tag == "DanEnemy")
                {
                    Mang();
                    other.Recycle();
                }
                else if (other.tag == "DanSong")
                {
                    StartCoroutine(GiamSpeed());
                }
                else if (other.tag == "DanEnemyLaze")
                {
                    Mang();
                }
            }
		}
	}

	private IEnumerator GiamSpeed()
	{
		slowSpeed = 8;
		yield return new WaitForSeconds(6);
		slowSpeed = 0;
	}

	private void PlayerChamBoss(Collider2D other)
	{
		if (ManagerController.INSTANCE.IsWin == false && shield == false)
		{
			if (other.gameObject.tag == "Boss")
			{
				ratioHealth = 0;
				Mang();
			}
		}
	}

	private void PlayerChamEnemy(Collider2D other)
	{
		if (ManagerController.INSTANCE.IsWin == false && shield == false)
		{
			if (other.gameObject.tag == "enemy")
			{
				// The colliding enemy is taken off the remaining-enemy count before it is
				// recycled.
				SpawnEnemy.INSTANCE.EnemySum--;
				ratioHealth = 0;
				Mang();
                other.Recycle();
			}
		}
	}

	private void ActivePlayer()
	{
		this.gameObject.SetActive(true);
		// The ship respawns at a fixed point near the bottom of the view.
		this.gameObject.transform.position = new Vector3(0, -2.5f, 0);
		StartCoroutine(HoiSinh());
	}

	private void TruMau()
	{
		CurHealth -= 50;
		ratioHealth = CurHealth / MaxHealth;
		if (CurHealth <= 0)
		{
			Mang();
		}
	}

	private void Mang()
	{
		Instantiate(EffectController.INSTANCE.EffectPlayerDie, transform.position, transform.rotation);
		// Each call costs exactly one life, whatever CurHealth is.
		Heart--;
		VPlayerPos = transform.position;
		// Deactivating stops collisions and this object's coroutines until ActivePlayer re-enables
		// it.
		this.gameObject.SetActive(false);
		ShowLive();
		print(Heart);
		if (Heart <= 0)
		{
			mang1.SetActive(false);
			mang2.SetActive(false);
			mang3.SetActive(false);
			PlayerScoreText.text = PlayerScore.ToString();
			ManagerController.INSTANCE.IsLose = true;
			ManagerController.INSTANCE.ShowGameOver();
			// Saved bullet and life values return to their defaults so the next game starts fresh.
			PlayerPrefs.SetInt("StatusBullet", 1);
			PlayerPrefs.SetInt("Heart", 3);
			PlayerPrefs.SetInt("IdBullet", 0);
			Destroy(this.gameObject);
		}
		else
		{
			Invoke("ActivePlayer", 1f);
			// A lost life drops bullet type and power back to the basics.
			StatusBullet = 1;
			IdBullet = 0;
			CurHealth = 100;
        }
	}

	public void ShowDiem()
	{
		PlayerScoreText.text = PlayerScore.ToString();
	}

	private void ShowLive()
	{
		// A Heart value of 0 or above 3 leaves the icons unchanged; Mang hides them all on game
		// over.
		if (Heart == 3)
		{
			mang1.SetActive  (true);
			mang2.SetActive (true);
			mang3.SetActive (true);
        }
		else if (Heart == 2)
		{
			mang1.SetActive(true);
			mang2.SetActive(true);
			mang3.SetActive(false);
		}
		else if (Heart == 1)
		{
			mang1.SetActive(true);
			mang2.SetActive(false);
			mang3.SetActive(false);
		}
	}

	private IEnumerator HoiSinh()
	{
        _timeShield = 0;
        shield = true;
        Shield.SetActive(true);
		yield return new WaitForSeconds(7);
        shield = false;
		Shield.SetActive(false);
	}
}
