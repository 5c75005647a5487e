/*
 * Drives the player from on-screen button events: walking right, switching between two lanes,
 * firing, kicking, throwing grenades, swapping weapons and reloading, plus armour and health
 * damage and a camera that trails the player. Start loads weapon stats from UpGrades.Instance and
 * counts from PlayerPrefs. Button handlers mostly set flags and animator parameters, and Update
 * turns those flags into movement through Distance_Checker. A fire press only starts the
 * animation; the shot itself is spawned later in Call_Pistol_Muzzle or Call_Rifle_Muzzle, which
 * Sub_Controller forwards to. Reloads run as a coroutine that waits the weapon's reload time
 * before moving rounds from reserve to magazine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player_Controller : MonoBehaviour {


    /// <summary>
    /// Set by the first instance whose Awake runs; any later instance leaves it pointing at the
    /// first.
    /// </summary>
    public static Player_Controller Instance;


     public int PlayerSpeed = 4;
    public int  Pos;
    public int Pri_Weapon_Damage;
    public int Pri_Weapon_Magazine;
    public int Pri_Weapon_Bullets;
    public int Sec_Weapon_Damage;
    public int Sec_Weapon_Magazine;
    public int Sec_Weapon_Bullets;
    /// <summary>
    /// Reserve rounds outside the magazine; Reloading_Gun moves them into Pri_Loaded_Bullets.
    /// </summary>
    public int Pri_Remaning_Bullets;
    public int Sec_Remaning_Bullets;
    /// <summary>
    /// Rounds in the magazine; each pistol shot in Call_Pistol_Muzzle spends one.
    /// </summary>
    public int Pri_Loaded_Bullets;
    public int Sec_Loaded_Bullets;
    /// <summary>
    /// Secondary weapon number, replaced in Start from PlayerPrefs; it also indexes Weapons,
    /// FireSound, ReloadSound and DeadBody_Weapons. Only 1 to 4 match a case in Start's switch;
    /// with any other value SecWeapon and the secondary stats keep their Inspector values.
    /// </summary>
    public int Player_Sec_Weapon = 1;

    /// <summary>
    /// While true, Distance_Checker walks the player right each frame.
    /// </summary>
    bool R;
    bool L;
    /// <summary>
    /// Starts the child camera's turn to the right in Distance_Checker, which clears it once the
    /// limit is reached.
    /// </summary>
    bool RR;
    bool RL;
    /// <summary>
    /// Lane-change flags set while the up or down button is held; only one is set at a time, and
    /// MoveUp or MoveDown also clears its flag on arrival.
    /// </summary>
    bool Up;
    bool Down;
    /// <summary>
    /// True from a reload request until Reloading_Gun finishes for that weapon; while set, the
    /// muzzle methods refuse to shoot and another reload is not started.
    /// </summary>
    bool PG_Reload;
    bool SG_Reload;
    /// <summary>
    /// Allows one pistol shot per press: cleared when firing, restored on release.
    /// </summary>
    bool Pistol_Check = true;



    /// <summary>
    /// True while fire is held; lane changes are skipped while it is set.
    /// </summary>
    public bool Firing;
    public bool PlayerKicked;
    public bool GernadeThrow;
    /// <summary>
    /// Lets Call_Rifle_Muzzle start one automatic reload; it is cleared when it does so and set
    /// again by Reloading_Gun when the reload ends with a full magazine.
    /// </summary>
    public bool Rifle_Reload;
    /// <summary>
    /// Set by MoveUp and MoveDown so that Distance_Checker pulls the camera toward the player until
    /// their z values match.
    /// </summary>
    public bool M_UD;
    /// <summary>
    /// Keeps the reloading prompt from replaying on every press while a reload blocks firing; a
    /// fire press that goes through resets it.
    /// </summary>
    public bool R_Check;

  
    public GameObject Soldier;
    public GameObject Anim;
    public GameObject PistolMuzzleFlash;
    public GameObject SecWeapon;
	public GameObject Bullet;
    public GameObject Pistol_Nosel;
    public GameObject Rifle_Nosel;
	public GameObject Gernade;
    public GameObject ThrowingGernade;
    public GameObject DeadBody;
    public GameObject StartPosition;
    public GameObject FinalPosition;
	public GameObject Relaoding_Text;

	public int Player_Health;
	public int Player_Armor;

    public GameObject PlayerPosition_L;
    public GameObject PlayerPosition_R;

    
    private GameObject RifleMuzzleFlash;
	

    

    public GameObject[] Weapons;

    public float UD_Speed;

    /// <summary>
    /// Wait time read by Reloading_Gun, set to the reload time of whichever weapon last started a
    /// reload.
    /// </summary>
    public float Reload ;
    public float Pri_Weapon_Reloading;
    public float Sec_Weapon_Reloading;

    public Animator Soldier_Anim;

    UI_Manager UIManager;

    public AudioClip[] FireSound;
    public AudioClip[] ReloadSound;
    public AudioClip[] Player_hitSounds;
    public AudioClip KickSound;
    public AudioClip EmptyFire;


	/// <summary>
	/// When set, it replaces StartPosition and FinalPosition as the walking bounds.
	/// </summary>
	public Transform Limit;



    
    public Text Num_Gernade;


    public GameObject Left_Btn;
    public GameObject Right_Btn;

	bool Up_Btn;
    bool Down_Btn;

    public GameObject grenadePosition;


    public void Awake()
    {

        if (Instance == null)
        {
            Instance = this;
        }


    }
    void Start()
    {

        // Requires a GameObject named "Canvas" with a UI_Manager component.
        UIManager = GameObject.Find("Canvas").GetComponent<UI_Manager>();


        Num_Gernade.text = PlayerPrefs.GetInt("Grenades", 0).ToString();
        // A missing key gives 0, which matches no case below and selects DeadBody_Weapons[0].
        Player_Sec_Weapon = PlayerPrefs.GetInt("Secondary_Weapon", 0);

        
        Pri_Weapon_Damage = UpGrades.Instance.PrimaryWeaponDamage;
        Pri_Weapon_Magazine = UpGrades.Instance.PriamryWeaponMagazine;
        Pri_Weapon_Reloading = UpGrades.Instance.PrimaryWeaponReloading;
        Pri_Weapon_Bullets = UpGrades.Instance.PriamryWeaponBullets;

        // Must follow the read of Player_Sec_Weapon, because it activates the dead-body prop for
        // that weapon.
        GameManager.Instance.DeadBody_Weapons[Player_Sec_Weapon].SetActive(true);
        Reload = Pri_Weapon_Reloading;


        // Each case picks Weapons[n] and that weapon's upgrade stats, and finds its muzzle child
        // "PR_Nosel" used to spawn rifle bullets.
        switch (Player_Sec_Weapon)
        {
            case 1:
                SecWeapon = Weapons[1];
                Sec_Weapon_Damage = UpGrades.Instance.SecondaryWeapon_M4A1_Damage;
                Sec_Weapon_Magazine = UpGrades.Instance.SecondaryWeapon_M4A1_Magazine;
                Sec_Weapon_Reloading = UpGrades.Instance.SecondaryWeapon_M4A1_Reloading;
                Sec_Weapon_Bullets = UpGrades.Instance.SecondaryWeapon_M4A1_Bullets;
                Rifle_Nosel = SecWeapon.transform.Find("PR_Nosel").gameObject;
                break;
            case 2:
                SecWeapon = Weapons[2];
                Sec_Weapon_Damage = UpGrades.Instance.SecondaryWeapon_AK47_Damage;
                Sec_Weapon_Magazine = UpGrades.Instance.SecondaryWeapon_AK47_Magazine;
                Sec_Weapon_Reloading = UpGrades.Instance.SecondaryWeapon_AK47_Reloading;
                Sec_Weapon_Bullets = UpGrades.Instance.SecondaryWeapon_AK47_Bullets;
                Rifle_Nosel = SecWeapon.transform.Find("PR_Nosel").gameObject;
                break;
            case 3:
                SecWeapon = Weapons[3];
                Sec_Weapon_Damage = UpGrades.Instance.SecondaryWeapon_AK5C_Damage;
                Sec_Weapon_Magazine = UpGrades.Instance.SecondaryWeapon_AK5C_Magazine;
                Sec_Weapon_Reloading = UpGrades.Instance.SecondaryWeapon_AK5C_Reloading;
                Sec_Weapon_Bullets = UpGrades.Instance.SecondaryWeapon_AK5C_Bullets;
                Rifle_Nosel = SecWeapon.transform.Find("PR_Nosel").gameObject;
                break;
            case 4:
                SecWeapon = Weapons[4];
                Sec_Weapon_Damage = UpGrades.Instance.SecondaryWeapon_M60E4_Damage;
                Sec_Weapon_Magazine = UpGrades.Instance.SecondaryWeapon_M60E4_Magazine;
                Sec_Weapon_Reloading = UpGrades.Instance.SecondaryWeapon_M60E4_Reloading;
                Sec_Weapon_Bullets = UpGrades.Instance.SecondaryWeapon_M60E4_Bullets;
                Rifle_Nosel = SecWeapon.transform.Find("PR_Nosel").gameObject;
                break;
        }

        // Reserve and magazine both start full.
        Pri_Remaning_Bullets = Pri_Weapon_Bullets;
        Sec_Remaning_Bullets = Sec_Weapon_Bullets;
        Pri_Loaded_Bullets = Pri_Weapon_Magazine;
        Sec_Loaded_Bullets = Sec_Weapon_Magazine;

        // Health is 120 plus the stored Medkit count, and armour is a percentage of that health in
        // integer math: Medkit 30 and Armor 50 give health 150 and armour 150*50/100 = 75.
        Player_Health = 120 + PlayerPrefs.GetInt("Medkit", 0);
        if (PlayerPrefs.GetInt("Armor", 0) != 0)
        {
            Player_Armor = Player_Health * PlayerPrefs.GetInt("Armor", 0)/100;
        }
        else
        {
            Player_Armor = 0;
        }

		// Arms the first automatic rifle reload.
		Rifle_Reload = true;



        Soldier_Anim = Soldier.GetComponent<Animator>();

    }


	/// <summary>
	/// All per-frame work, camera and movement, runs through Distance_Checker.
	/// </summary>
	void Update () {


        Distance_Checker();

	

	}



    void MoveLeft()
    {
		if (Limit != null) {
			if (transform.localPosition.x > Limit.transform.localPosition.x - 3f) {
				transform.Translate (Vector3.back * Time.deltaTime * PlayerSpeed);
			} 
		} else {
			if (transform.localPosition.x > StartPosition.transform.localPosition.x) {
				transform.Translate (Vector3.back * Time.deltaTime * PlayerSpeed);
			} 
		}

        Soldier.transform.rotation = Quaternion.Euler(0, 90, 0);


    }
    /// <summary>
    /// Steps along self-space forward while checking local x against the bound: Limit x + 2 when
    /// Limit is set, otherwise FinalPosition x. ButtonRight_Pressed sets a 90 degree yaw, so that
    /// forward step runs along world x. The step is PlayerSpeed units per second, so the zero speed
    /// set by a kick or grenade throw freezes it.
    /// </summary>
    void MoveRight()
    {
		if (Limit != null) {
			if (transform.localPosition.x < Limit.transform.localPosition.x + 2f) {
				transform.Translate (Vector3.forward * Time.deltaTime * PlayerSpeed);
			} 
		} else {
			if (transform.localPosition.x < FinalPosition.transform.localPosition.x) {
				transform.Translate (Vector3.forward * Time.deltaTime * PlayerSpeed);
			} 
		}

        Soldier.transform.rotation = Quaternion.Euler(0, 90, 0);

    }
   
    /****************************************** Movement Buttons ************************************************/

    public void ButtonRight_Pressed()
    {

        // Walking right is ignored while a lane change is in progress.
        if (!Up && !Down)
        {
            Soldier.transform.rotation = Quaternion.Euler(0, 90, 0);

            L = false;
            // Starts the camera turn to the right.
            RR = true;
            RL = false;


            Soldier_Anim.SetBool("Walk", true);
            if (!R)
            {
                Right();
            }

            transform.eulerAngles = new Vector3(0, 90f, 0);
        }
    }


    public void Right()
    {

        R = true;

    }


    public void ButtonRight_Released()
    {
        R = false;
        L = false;


        Soldier_Anim.SetBool("Walk", false);
        // Sets the weight of animator layer 1 to zero when walking stops.
        Soldier_Anim.SetLayerWeight(1, 0f);

        // This cancels any pending Invoke of Right, although nothing schedules one.
        CancelInvoke("Right");
    }

    /// <summary>
    /// Pressing up cancels down and stops walking right, so only one direction of movement is
    /// active.
    /// </summary>
    public void ButtonUp_Pressed()
    {

        Down = false;
        Up = true;

        R = false;
        L = false;

        Up_Btn = true;

        Soldier.transform.rotation = Quaternion.Euler(0, 90, 0);


    }


    public void ButtonUp_Released()
    {
        Up_Btn = false;
        Up = false;

        // The animator bool "Left" drives the upward lane change, and MoveUp only steps while a
        // left-walk state plays.
        Soldier_Anim.SetBool("Left", false);
    }

    public void ButtonDown_Pressed()
    {

        Up = false;
        Down = true;


        R = false;
        L = false;
        Down_Btn = true;

        Soldier.transform.rotation = Quaternion.Euler(0, 90, 0);

    }


    public void ButtonDown_Released()
    {

        Down_Btn = false;
        Down = false;

        // "Right" drives the downward lane change in the same way that "Left" drives the upward
        // one.
        Soldier_Anim.SetBool("Right", false);
    }

    /****************************************** Movement Buttons ************************************************/


    /****************************************** Action Buttons ************************************************/


    public void ButtonFire_Pressed()
    {
        // The pistol branch runs once per press because of Pistol_Check; any other weapon value,
        // or a held press, takes the rifle branch.
        if (Soldier_Anim.GetInteger("Weapon") == 1 && Pistol_Check)
        {
            // Fire is blocked only when a reload is running and the magazine is empty.
            // Call_Pistol_Muzzle checks the ammo again when the shot lands.
            if (!PG_Reload || Pri_Loaded_Bullets != 0)
            {
                Pistol_Bullet_Fired();
                Pistol_Check = false;
                R_Check = false;
            }
            else
            {
                if (!R_Check)
                {
                    StartReloadingText();
                    R_Check = true;
                }
            }
            
        }
        else
        {
            // Fire stays set, so the rifle keeps shooting each time Call_Rifle_Muzzle runs until
            // release.
            if (!SG_Reload || Sec_Loaded_Bullets != 0)
            {
                Soldier_Anim.SetBool("Fire", true);
                Firing = true;
                R_Check = false;
            }
            else
            {
                if (!R_Check)
                {
                    StartReloadingText();
                    R_Check = true;
                }
            }
        }

    }

    /// <summary>
    /// Shows the reloading prompt for 1.5 s and plays the empty-click sound.
    /// </summary>
    public void StartReloadingText()
    {
        Relaoding_Text.SetActive(true);
        Invoke("StopReloadingText", 1.5f);
        gameObject.GetComponent<AudioSource>().PlayOneShot(EmptyFire);
    }
    public void StopReloadingText()
    {
        Relaoding_Text.SetActive(false);
    }
    public void Pistol_Bullet_Fired()
    {
        Soldier_Anim.SetBool("Fire", true);
        Firing = true;
    }


    /// <summary>
    /// Ends firing and re-arms the pistol for its next single shot.
    /// </summary>
    public void ButtonFire_Released()
    {
        Soldier_Anim.SetBool("Fire", false);
        Firing = false;
        Pistol_Check = true;
    }



    /// <summary>
    /// PlayerSpeed 0 stops walking and camera follow until ButtonKick_Released runs 0.9 s later
    /// through Invoke and resets the speed to 4.
    /// </summary>
    public void ButtonKick_Pressed()
    {
        Soldier_Anim.SetBool("kick", true);
        PlayerKicked = true;
        Invoke("ButtonKick_Released", 0.9f);
        PlayerSpeed = 0;
        gameObject.GetComponent<AudioSource>().PlayOneShot(KickSound);
    }

    public void ButtonKick_Released()
    {
        Soldier_Anim.SetBool("kick", false);
        PlayerKicked = false;
        PlayerSpeed = 4;
    }

    /// <summary>
    /// Toggles between weapon 1 (Weapons[0]) and weapon 2 (SecWeapon) through the animator integer
    /// "Weapon", which the fire and reload code reads as the current weapon. The reload indicator
    /// follows the reload flag of the weapon now shown.
    /// </summary>
    public void ButtonWepaonChange_Pressed()
    {
        if (Soldier_Anim.GetInteger("Weapon") == 1)
        {
            Weapons[0].SetActive(false);
            SecWeapon.SetActive(true);
            Soldier_Anim.SetInteger("Weapon", 2);

            UIManager.Pri_Reloading.gameObject.SetActive(false);
            if (SG_Reload)
            {
                UIManager.Sec_Reloading.gameObject.SetActive(true);
            }
        }
        else if (Soldier_Anim.GetInteger("Weapon") == 2)
        {
            SecWeapon.SetActive(false);
            Weapons[0].SetActive(true);
            Soldier_Anim.SetInteger("Weapon", 1);
            UIManager.Sec_Reloading.gameObject.SetActive(false);
            if (PG_Reload)
            {
                UIManager.Pri_Reloading.gameObject.SetActive(true);
            }
        }
        UIManager.Change_Weapon_Image();
    }
	public void Button_GernadeThrow()
    {
		// The grenade count lives in PlayerPrefs; one is spent when the button is pressed, before
		// the throw animation plays.
		if (PlayerPrefs.GetInt("Grenades", 0) > 0)
        {
            Soldier_Anim.SetBool("Gernade", true);
            Invoke("Button_GernadeThrowStop", 0.9f);
            PlayerSpeed = 0;
            PlayerPrefs.SetInt("Grenades", PlayerPrefs.GetInt("Grenades", 0) - 1);
            Num_Gernade.text = PlayerPrefs.GetInt("Grenades", 0).ToString();

        }

    }

	public void GrenadeThrowing()
    {
        this.Gernade.SetActive(true);
    }
	/// <summary>
	/// The direction is not normalised, so the throw force grows with the distance to
	/// grenadePosition: an offset of 2 units gives a force of magnitude 160.
	/// </summary>
	public void GrenadeStopThrowing()
    {
        Vector3 direction = grenadePosition.transform.position - gameObject.transform.position;
        GameObject CreatedGrenade = Instantiate(ThrowingGernade, Gernade.transform.position, Quaternion.identity) as GameObject;
        CreatedGrenade.GetComponent<Rigidbody>().AddForce(direction * 80);
        GernadeThrow = true;
        Gernade.SetActive(false);
    }
	public void Button_GernadeThrowStop()
    {
        Soldier_Anim.SetBool("Gernade", false);
        GernadeThrow = false;
        PlayerSpeed = 4;
    }
   

    /// <summary>
    /// Starts a reload only if the magazine isn't full, reserve remains and none is running for
    /// that weapon. The coroutine starts in every case; when no reload flag is set, it just
    /// refreshes the bullet counter after the wait.
    /// </summary>
    public void ButtonRelaod_Pressed()
    {
        switch (Soldier_Anim.GetInteger("Weapon"))
        {
            case 1:
                if (Pri_Loaded_Bullets < Pri_Weapon_Magazine && Pri_Remaning_Bullets > 0 && !PG_Reload)
                {

                    Reload = Pri_Weapon_Reloading;
                    PG_Reload = true;
                    UIManager.Pri_Reloading.gameObject.SetActive(true);
                    UIManager.Primary_Weapon_Reload();
                }
                break;
            case 2:
                if (Sec_Loaded_Bullets < Sec_Weapon_Magazine && Sec_Remaning_Bullets > 0 && !SG_Reload)
                {
                    Reload = Sec_Weapon_Reloading;
                    SG_Reload = true;
                    UIManager.Sec_Reloading.gameObject.SetActive(true);
                    UIManager.Secondary_Weapon_Reload();
                }
                break;
        }

        StartCoroutine(Reloading_Gun());

    }


    IEnumerator Reloading_Gun()
    {
        // The weapon is captured before the wait, so the reload finishes for the weapon it started
        // on even after a swap.
        int Weapon = Soldier_Anim.GetInteger("Weapon");
        yield return new WaitForSeconds(Reload);

        if (PG_Reload && Weapon == 1)
        {
            // When the reserve covers a full magazine, the magazine is topped up directly.
            // Otherwise rounds move one at a time until the reserve or the space runs out: with
            // magazine 12, loaded 3 and reserve 5, the result is loaded 8 and reserve 0.
            if (Pri_Weapon_Magazine <= Pri_Remaning_Bullets)
            {
                while (Pri_Loaded_Bullets < Pri_Weapon_Magazine)
                {
                    Pri_Loaded_Bullets = Pri_Loaded_Bullets + 1;
                    Pri_Remaning_Bullets = Pri_Remaning_Bullets - 1;
                }
            }
            else
            {
                while (Pri_Remaning_Bullets > 0)
                {
                    if (Pri_Loaded_Bullets < Pri_Weapon_Magazine)
                    {
                        Pri_Loaded_Bullets = Pri_Loaded_Bullets + 1;
                        Pri_Remaning_Bullets = Pri_Remaning_Bullets - 1;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            gameObject.GetComponent<AudioSource>().PlayOneShot(ReloadSound[0]);

        }
        if (SG_Reload && Weapon == 2)
        {
            if (Sec_Weapon_Magazine <= Sec_Remaning_Bullets)
            {
                while (Sec_Loaded_Bullets < Sec_Weapon_Magazine)
                {
                    Sec_Loaded_Bullets = Sec_Loaded_Bullets + 1;
                    Sec_Remaning_Bullets = Sec_Remaning_Bullets - 1;
                }
                Rifle_Reload = true;
            }
            else
            {
                while (Sec_Remaning_Bullets > 0)
                {
                    if (Sec_Loaded_Bullets < Sec_Weapon_Magazine)
                    {
                        Sec_Loaded_Bullets = Sec_Loaded_Bullets + 1;
                        Sec_Remaning_Bullets = Sec_Remaning_Bullets - 1;
                    }
                    else
                    {
                        Rifle_Reload = true;
                        break;
                    }
                }
            }

            // The reload sound is chosen by secondary weapon number; index 0 is the pistol's.
            gameObject.GetComponent<AudioSource>().PlayOneShot(ReloadSound[Player_Sec_Weapon]);
        }

        // Only the flag of the weapon this reload was started for is cleared.
        if (Weapon == 1) PG_Reload = false;
        if (Weapon == 2) SG_Reload = false;


        UIManager.Bullet_Counter();
    }
    /****************************************** Action Buttons ************************************************/


    /****************************** Camera smooth Follow ************************************/
    public GameObject Cam;
    /// <summary>
    /// Turned by the RR and RL flags in Distance_Checker.
    /// </summary>
    public GameObject ChildCam;

    float Cam_Dis;
    float Cam_Movement_Speed;
    float Cam_UDMove_Speed;

    bool ReachLeft;
    bool ReachRight;

    /// <summary>
    /// Set when the player is more than 1 unit from the camera in x; cleared once their x values
    /// are equal.
    /// </summary>
    bool Move;

    void Cam_MoveRight()
    {
        Cam.transform.Translate(Vector3.right * Time.deltaTime * PlayerSpeed);
    }

    void Distance_Checker()
    {
        // Recomputed each frame, so the camera follows at PlayerSpeed units per second and stops
        // while speed is 0.
        Cam_Movement_Speed = PlayerSpeed * Time.deltaTime;
        Cam_UDMove_Speed = 1.2f * Time.deltaTime;
        Cam_Dis = Vector3.Distance(gameObject.transform.position, Cam.transform.position);

        // MoveTowards moves the camera straight toward the player's full position at 1.2 units per
        // second. It lands exactly on the target when within a step, so the exact z comparison
        // does end.
        if (M_UD)
        {
            if (transform.position.z != Cam.transform.position.z)
            {
                Cam.transform.position = Vector3.MoveTowards(Cam.transform.position, gameObject.transform.position, Cam_UDMove_Speed);
            }
            else
            {
                M_UD = false;
            }
        }

        // A dead zone of ±1 unit in x before the camera starts following.
        if (!Move)
        {
            if (gameObject.transform.position.x < Cam.transform.position.x - 1)
            {
                Move = true;
            }
            if (gameObject.transform.position.x > Cam.transform.position.x + 1)
            {
                Move = true;
            }
        }

        if (Move)
        {
            if (transform.position.x != Cam.transform.position.x)
            {
                Cam.transform.position = Vector3.MoveTowards(Cam.transform.position, gameObject.transform.position, Cam_Movement_Speed);

            }
            else
            {
                Move = false;
            }
        }

        // rotation.y is a quaternion component, not an angle; 0.18 corresponds to a yaw of about
        // 20.7 degrees, reached at 45 degrees per second.
        if (RR)
        {
            if (ChildCam.transform.rotation.y < 0.18f)
            {
                ChildCam.transform.Rotate(Vector3.up * 45f * Time.deltaTime);
            }
            else
            {
                RR = false;
            }
        }
        if (RL)
        {
            if (ChildCam.transform.rotation.y > -0.18f)
            {
                ChildCam.transform.Rotate(Vector3.down * 45f * Time.deltaTime);
            }
            else
            {
                RL = false;
            }
        }

        UD_Speed = 2.5f * Time.deltaTime;

        // Steps start only once the animator is in a forward-walk state, so movement waits for the
        // walk transition.
        if (R)
        {
            if (Soldier_Anim.GetCurrentAnimatorStateInfo(0).IsName("WalkFWD[Pistol]") || Soldier_Anim.GetCurrentAnimatorStateInfo(0).IsName("WalkFWD[Rifle]"))
            {
                MoveRight();
            }
        }
        if (Up)
        {
            if (Firing == false)
            {
                MoveUp();
            }
        }
        if (Down)
        {
            if (Firing == false)
            {
                MoveDown();
            }
        }


    }

    /// <summary>
    /// Sets "Left" and steps toward PlayerPosition_L at 2.5 units per second, only while a
    /// left-walk state plays; arrival clears Up and the bool. M_UD is set on every call, so the
    /// camera re-centres after any lane movement.
    /// </summary>
    public void MoveUp()
    {

        if (transform.position != PlayerPosition_L.transform.position)
        {
            Soldier_Anim.SetBool("Left", true);

            if (Soldier_Anim.GetCurrentAnimatorStateInfo(0).IsName("WalkLFT[Pistol]") || Soldier_Anim.GetCurrentAnimatorStateInfo(0).IsName("WalkLFT[Rifle]"))
            {
                transform.position = Vector3.MoveTowards(transform.position, PlayerPosition_L.transform.position, UD_Speed);
            }
        }
        else
        {
            Up = false;
            Soldier_Anim.SetBool("Left", false);
        }
        M_UD = true;
    }

    public void MoveDown()
    {

        if (transform.position != PlayerPosition_R.transform.position)
        {
            Soldier_Anim.SetBool("Right", true);
            if (Soldier_Anim.GetCurrentAnimatorStateInfo(0).IsName("WalkRGT[Pistol]") || Soldier_Anim.GetCurrentAnimatorStateInfo(0).IsName("WalkRGT[Rifle]"))
            {
                transform.position = Vector3.MoveTowards(transform.position, PlayerPosition_R.transform.position, UD_Speed);
            }

        }
        else
        {
            Down = false;
            Soldier_Anim.SetBool("Right", false);
        }
        M_UD = true;
    }

    /// <summary>
    /// Spends one round and spawns a bullet carrying the pistol damage. With an empty magazine and
    /// reserve left, it requests a reload instead; with no ammo at all, it only releases fire.
    /// </summary>
    public void Call_Pistol_Muzzle()
    {
        if (!PG_Reload && Pri_Loaded_Bullets >= 1)
        {
            PistolMuzzleFlash.SetActive(true);
            GameObject FireBullet = Instantiate(Bullet, Pistol_Nosel.transform.position, Quaternion.identity) as GameObject;
            FireBullet.GetComponent<Bullet>().BulletDamage = Pri_Weapon_Damage;
            FireBullet.tag = "PlayerBullet";
            FireBullet.transform.eulerAngles = new Vector3(0f, Soldier.transform.eulerAngles.y, 0f);
            FireBullet.GetComponent<Bullet>().BulletDamage = Pri_Weapon_Damage;
            gameObject.GetComponent<AudioSource>().PlayOneShot(FireSound[0]);
            Pri_Loaded_Bullets--;
			// Clearing Fire here limits each press to one pistol shot.
			Soldier_Anim.SetBool("Fire", false);
			Firing = false;
        }
        else if (Pri_Loaded_Bullets >= 0 && Pri_Remaning_Bullets > 0)
        {

            ButtonRelaod_Pressed();

            ButtonFire_Released();
        }
        else
        {
            ButtonFire_Released();
        }


        UIManager.Bullet_Counter();


    }
    public void Stop_Pistol_Muzzle()
    {
        PistolMuzzleFlash.SetActive(false);
    }

    /// <summary>
    /// Unlike the pistol path, a shot leaves Fire set, so the rifle repeats while the button is
    /// held. The flash object is found under SecWeapon as "R_Flash" on the first shot and cached.
    /// </summary>
    public void Call_Rifle_Muzzle()
    {

        if (!SG_Reload && Sec_Loaded_Bullets > 0)
        {
            if (RifleMuzzleFlash == null)
            {
                RifleMuzzleFlash = SecWeapon.transform.Find("R_Flash").gameObject;
            }

            RifleMuzzleFlash.SetActive(true);
            GameObject FireBullet = Instantiate(Bullet, Rifle_Nosel.transform.position, Quaternion.identity) as GameObject;
            FireBullet.GetComponent<Bullet>().BulletDamage = Sec_Weapon_Damage;
            FireBullet.tag = "PlayerBullet";
            FireBullet.transform.eulerAngles = new Vector3(0f, Soldier.transform.eulerAngles.y, 0f);
            FireBullet.GetComponent<Bullet>().BulletDamage = Sec_Weapon_Damage;
            gameObject.GetComponent<AudioSource>().PlayOneShot(FireSound[Player_Sec_Weapon]);
            Sec_Loaded_Bullets--;

        }
        else if (Sec_Loaded_Bullets >= 0 && Sec_Remaning_Bullets > 0)
        {
            // The automatic reload runs once per armed Rifle_Reload.
            if (Rifle_Reload)
            {
                ButtonRelaod_Pressed();
                Rifle_Reload = false;
            }
            ButtonFire_Released();
        }
        else
        {
            ButtonFire_Released();
        }


        UIManager.Bullet_Counter();


    }
    /// <summary>
    /// Needs Call_Rifle_Muzzle to have run first, because that is where RifleMuzzleFlash is found.
    /// </summary>
    public void Stop_Rifle_Muzzle()
    {
        RifleMuzzleFlash.SetActive(false);
    }

   



    /// <summary>
    /// Each armour hit also lowers the stored Armor percent by 1, and each health hit lowers the
    /// stored Medkit count by 1 while it is positive. Damage is not split: with armour 5 and damage
    /// 20, armour becomes -15 and health is untouched. A hit that takes health to 0 or below
    /// doesn't end the game; the next hit does.
    /// </summary>
    public void PlayerHit( int BulletDamage)
	{
		// Armor absorbs every hit while any is left. Only after that does health take
		// damage.
		if (Player_Armor <= 0)
		{
			if (Player_Health > 0) {


				Player_Health = Player_Health - BulletDamage;
				UIManager.BulletEffect_OnLife ();
				gameObject.GetComponent<AudioSource> ().PlayOneShot (Player_hitSounds [1]);

				if (PlayerPrefs.GetInt ("Medkit", 0) > 0) {
					PlayerPrefs.SetInt ("Medkit", PlayerPrefs.GetInt ("Medkit") - 1);
				}
			} else {
				gameObject.GetComponent<AudioSource>().PlayOneShot(Player_hitSounds[2]);
				Start_GameOver();

			}
		} 
		else 
		{
			Player_Armor = Player_Armor - BulletDamage;
			PlayerPrefs.SetInt ("Armor", PlayerPrefs.GetInt ("Armor", 0) - 1);
			UIManager.BulletEffect_OnArmour();
			gameObject.GetComponent<AudioSource>().PlayOneShot(Player_hitSounds[0]);
          
		}
		
    }
	/// <summary>
	/// GameOver_Check makes this run once; it swaps Soldier for DeadBody facing the same way and
	/// calls GameOver after 3.5 s.
	/// </summary>
	public void Start_GameOver()
    {

        if (!UIManager.GameOver_Check)
        {
            DeadBody.SetActive(true);
            DeadBody.transform.eulerAngles = Soldier.transform.eulerAngles;
            StartCoroutine(Call_GameOver());
            UIManager.Hide_Stop_GUI();
            UIManager.GameOver_Check = true;
            Soldier.SetActive(false);
        }
    }

    IEnumerator Call_GameOver()
    {
        yield return new WaitForSeconds(3.5f);
        
         UI_Manager.Instance.GameOver();
        
    }
}
