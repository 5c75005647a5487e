/*
 * Drives one enemy soldier through setup, chasing, timed firing, taking damage and dying. Start
 * enables the weapon picked by EnemyType, sets that loadout's stats and textures, then raises life
 * and damage from the saved difficulty. Each frame Update looks up the player body and, while
 * alive, Detected either walks the enemy toward Destintaion or, when the body is rendered within 7
 * units of the player, plays the attack animation and starts a fire cycle. The coroutines pace
 * that cycle through the shared StandBy and FC_Check flags. The public muzzle methods spawn aimed
 * bullets, and Enemy_Hit, Die and Kick handle hits, death and knockback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Controller : MonoBehaviour
{
    #region Variable Declaration

       private Animator Enemy_Anim;
       public GameObject Enemy_Body;
       public GameObject Player;
       public GameObject PlayerBody;
       public GameObject EnemyBody;
       public GameObject PistolMuzzleFlash;
       public GameObject RifleMuzzleFlash;
       public GameObject Bullet;
       public GameObject DestroyedBody;
       public GameObject DeadBody;

       public GameObject Destintaion;
       public GameObject P_L, P_R;

       public GameObject DeadModel;
       public GameObject Model;
       public GameObject EnemyNosel;
       public GameObject EnemyHealth;
       public GameObject PlayerBodyRuntime;

       public GameObject[] EnemyWeapon;
       public GameObject[] DeadBody_Weapon;

       private float Dis;
       private float AnimSpeed;
       private float Fire, StopFire;
       private float Dis1, Dis2;
       private float EnemySpeed = 5.5f;

       public bool StandBy;
       public bool FC_Check;
       public bool GameOver;
       public bool FirstTime;
       public bool Dead;
       public bool Kicked;
       public bool Exploded;
       public bool DieCheck;
       public bool PA_Check;

       public int EnemyType;
       public int Life;
       public int BulletDamage;

       public AudioClip[] EnemyFire, EnemyDie;

       public Text P_L_T, P_R_T;

    #endregion


    #region Startup

       void Start ()
       {
	
          Enemy_Anim      = gameObject.GetComponent <Animator> ();
          Player          = GameObject.Find ("Player");
          PlayerBody      = GameObject.Find ("PlayerBody");
          FirstTime       = true;

          P_L             = GameObject.Find ("L1"); 
          P_R             = GameObject.Find ("R1");

	      // The level's mode string is looked up by the saved LevelNo; in mode "D" the player
	      // message is switched from entry 2 to entry 0.
	      if (GameManager.Instance.Levelmode [PlayerPrefs.GetInt ("LevelNo",0)] == "D") {
		      UI_Manager.Instance.PlayerMsgs [2].SetActive (false);
		      UI_Manager.Instance.PlayerMsgs [0].SetActive (true);
	      }

	      // EnemyType selects the weapon slot, and the same index is used for EnemyWeapon,
	      // DeadBody_Weapon, Body textures and EnemyFire; any value other than 0 to 4 skips
	      // weapon, stat and texture setup.
	      switch (EnemyType) {

	          case 0:
	
		          EnemyWeapon [0].SetActive (true);
		          DeadBody_Weapon [0].SetActive (true);

		          // The child named "Nosel" on the active weapon is the spawn point for every
		          // bullet this enemy fires.
		          EnemyNosel = EnemyWeapon [0].transform.Find ("Nosel").gameObject;

		          Enemy_Anim.SetInteger ("Weapons", 1);
		          // StopFire is the wait in Call_StopFire before the pause starts, and Fire is the
		          // pause length in Call_Fire.
		          StopFire   = 0.5f;
		          Fire       = 2.5f;
		          Life       = 50;
		          BulletDamage = 3;
		          AnimSpeed = 1f;
		          PistolMuzzleFlash = Weapon_MuzzleFlash (EnemyWeapon [0]);
		          PistolMuzzleFlash.SetActive (false);
                  Enemy_Texture();
		          break;

	          case 1:
		          EnemyWeapon [1].SetActive (true);
		          DeadBody_Weapon [1].SetActive (true);

		          EnemyNosel = EnemyWeapon [1].transform.Find ("Nosel").gameObject;

		          Enemy_Anim.SetInteger ("Weapons", 1);
		          StopFire   = 1f;
		          Fire       = 2;
		          Life       = 50;
		          BulletDamage = 5;
		          AnimSpeed = 1f;
		          PistolMuzzleFlash.SetActive (false);
                  Enemy_Texture();
		          break;
			  
		   case 2:
		          EnemyWeapon [2].SetActive (true);
                  DeadBody_Weapon[2].SetActive(true);
		
		          EnemyNosel = EnemyWeapon [2].transform.Find ("Nosel").gameObject;

		          Enemy_Anim.SetInteger ("Weapons", 2);
		          StopFire   = 1f;
		          Fire       = 2.5f;
		          Life       = 100;
		          BulletDamage = 7;
		          AnimSpeed = 0.8f;
		          RifleMuzzleFlash = Weapon_MuzzleFlash (EnemyWeapon [2]);
		          RifleMuzzleFlash.SetActive (false);
                  Enemy_Texture();
		          break;

	          case 3:
		          EnemyWeapon [3].SetActive (true);
                  DeadBody_Weapon[3].SetActive(true);
		
		          EnemyNosel = EnemyWeapon [3].transform.Find ("Nosel").gameObject;
		
		          Enemy_Anim.SetInteger ("Weapons", 2);
		          AnimSpeed = 0.9f;
		          StopFire   = 1.5f;
		          Life       = 100;
		          Fire       = 2;
		          BulletDamage = 8;
		          RifleMuzzleFlash = Weapon_MuzzleFlash (EnemyWeapon [3]);
		          RifleMuzzleFlash.SetActive (false);
                  Enemy_Texture();
		          break;

	          case 4:
		          EnemyWeapon [4].SetActive (true);
                  DeadBody_Weapon[4].SetActive(true);
		
		          EnemyNosel = EnemyWeapon [4].transform.Find ("Nosel").gameObject;

		          Enemy_Anim.SetInteger ("Weapons", 2);
		          StopFire   = 1.5f;
		          Fire       = 1.5f;
		          Life       = 100;
		          BulletDamage = 10;
		          AnimSpeed = 1.2f;
		          RifleMuzzleFlash = Weapon_MuzzleFlash (EnemyWeapon [4]);
		          RifleMuzzleFlash.SetActive (false);
                  Enemy_Texture();
		          break;
			  	         	    	    
		}

          // Runs after the switch so the difficulty bonus adds to the per-type base; for example,
          // type 2 on LevelMode 3 ends with Life 150 and BulletDamage 9.
          Enemy_Life();

    	  }

    // The "Enemy_MuzzleFlash"-tagged object under this enemy's own weapon, hidden or not.
    GameObject Weapon_MuzzleFlash(GameObject Weapon)
    {
        GameObject Flash = null;
        // Passing true includes inactive children; if several are tagged, the last one visited
        // wins, and null comes back if none is.
        foreach (Transform Child in Weapon.GetComponentsInChildren<Transform>(true))
            if (Child.gameObject.tag == "Enemy_MuzzleFlash") Flash = Child.gameObject;
        return Flash;
    }

    void Enemy_Texture()
    {
        // Random.Range with int bounds excludes the upper bound, so only head 0 or 1 is chosen.
        var HeadTexture = GameManager.Instance.Head[Random.Range(0, 2)];
        // The same head goes on the living and dead models so the corpse matches. Reading
        // .materials gives this renderer its own copies, so the change affects this enemy only.
        Model.GetComponent<Renderer>().materials[0].SetTexture ("_MainTex", HeadTexture);
        DeadModel.GetComponent<Renderer>().materials[0].SetTexture ("_MainTex", HeadTexture);

        Model.GetComponent<Renderer>().materials[2].SetTexture("_MainTex", GameManager.Instance.Body[EnemyType]);
        DeadModel.GetComponent<Renderer>().materials[2].SetTexture("_MainTex", GameManager.Instance.Body[EnemyType]);
    }

    void Enemy_Life()
    {
        // Only modes 2 and 3 add bonuses; any other mode keeps the base values.
        switch (PlayerPrefs.GetInt("LevelMode", 0))
        {
            case 2:
                Life += 25;
                BulletDamage += 1;
                break;

            case 3:
                Life += 50;
                BulletDamage += 2;
                break;
         }
    }

    #endregion

    void Update ()
    {	
		
         // Searched every frame; once no PlayerBody exists, Detected is skipped and the muzzle
         // methods stop instead of firing.
         PlayerBodyRuntime = GameObject.Find("PlayerBody");

         if (!Dead && PlayerBodyRuntime != null) {
               Detected();
           }

         #region Kick

                // While kicked, the enemy slides backward at 1.5 units per second until StopKick
                // clears the flag 0.5 s later.
                if (Kicked)
                {
                     transform.Translate(Vector3.back * Time.deltaTime * 1.5f);
                }

         #endregion

	     // Reset every frame so the health bar keeps a fixed world rotation even though LookAt
	     // turns the enemy.
	     EnemyHealth.transform.eulerAngles = new Vector3(0, -90, 0);

	
    }

    #region Enemy AI Mechanism

    void Detected ()
    {

        // Measured from Enemy_Body to the player, not to Destintaion; this distance also decides
        // when walking stops.
        Dis = Vector3.Distance (Enemy_Body.transform.position, GameObject.Find("Player").transform.position);


        gameObject.transform.LookAt (Player.transform.position);

        // StandBy is true during the pause between bursts; Call_StopFire sets it and Call_Fire
        // clears it.
        if (StandBy == false) {
            // isVisible is true when any camera renders the body, so an off-screen enemy keeps
            // walking even when close.
            if (Enemy_Body.GetComponent <Renderer> ().isVisible && Dis < 7f) {
                    Enemy_Anim.speed = AnimSpeed;
                    Enemy_Anim.SetBool("Attack", true);
                    Enemy_Anim.SetBool ("Walk", false);

                    if (GameManager.Instance.Levelmode[PlayerPrefs.GetInt("LevelNo", 0)] == "D") {
                        UI_Manager.Instance.PlayerMsgs[0].SetActive(false);
                        UI_Manager.Instance.PlayerMsgs[1].SetActive(true);
                    }

                    // FC_Check blocks new cycles while one is pending. The first sighting only
                    // waits 0.5 s; later ones run Call_StopFire. Type 0, for example, waits 0.5 s,
                    // pauses 2.5 s, and then a new cycle may start.
                    if (FC_Check == false) {             
                        if (FirstTime) {
                            StartCoroutine(Call_StartFire());
                            FirstTime = false;
                        }

                        else {
                             StartCoroutine(Call_StopFire ());

                        }

                        FC_Check = true;
                    }
            } else {
                        // Walks at 5.5 units per second toward Destintaion until within 0.5 units
                        // of the player.
                        if (Dis > 0.5f) {
                            Enemy_Anim.speed = 0.7f;
                            transform.position = Vector3.MoveTowards(transform.position, Destintaion.transform.position, EnemySpeed * Time.deltaTime);
                            Enemy_Anim.SetBool("Walk", true);
                            Enemy_Anim.SetBool("Attack", false);
                        } else {
                            Enemy_Anim.SetBool("Attack", false);
                            Enemy_Anim.SetBool("Walk", false);
                        }
            }


            } else {
                // During the pause the enemy stands idle facing the player.
                Enemy_Anim.speed = 0.7f;
                Enemy_Anim.SetBool ("Attack", false);
                Enemy_Anim.SetBool ("Walk", false);
            }


    }

    #endregion

    #region Fire Mechanism

    /// <summary>
    /// Ends with Call_Fire, so one call covers both the wind-down and the pause before the next
    /// cycle.
    /// </summary>
    public IEnumerator Call_StopFire ()
    {
            Enemy_Anim.SetBool ("Attack", false);
            Enemy_Anim.SetBool ("Walk", false);
            yield return new WaitForSeconds (StopFire);
            StandBy = true;
            Enemy_Anim.speed = 1f;
            StartCoroutine (Call_Fire ());
    }

    public IEnumerator Call_Fire ()
    {
            yield return new WaitForSeconds (Fire);
            StandBy = false;
            FC_Check = false;
    }

    public IEnumerator Call_StartFire ()
    {
            yield return new WaitForSeconds (0.5f);
            FC_Check = false;
    }

    #endregion

    #region Animation

    public void Call_Player_Pistol_Muzzle ()
    {
		   // If the enemy is dead or the player body is gone, StopAllCoroutines also cancels a
		   // pending Call_Fire, so StandBy and FC_Check keep their current values.
		   if (!Dead && PlayerBodyRuntime != null) {
				if (PistolMuzzleFlash != null) {
					PistolMuzzleFlash.SetActive (true);
				}
				GameObject Blt = Instantiate (Bullet, EnemyNosel.transform.position, Quaternion.identity) as GameObject;
				// The bullet takes this enemy's damage, including the difficulty bonus, and the
				// tag marks it as enemy fire.
				Blt.GetComponent <Bullet> ().BulletDamage = BulletDamage;      
				Blt.tag = "EnemyBullet";
				// Aims at the PlayerBody found in Start rather than the per-frame lookup.
				Blt.transform.LookAt (PlayerBody.transform.position);
				// Pistol shots always play EnemyFire entry 0, for type 1 as well.
				gameObject.GetComponent <AudioSource> ().PlayOneShot (EnemyFire [0]);
			} else {
				Enemy_Anim.SetBool ("Attack", false);
				Enemy_Anim.SetBool ("Walk", false);
				StopAllCoroutines ();
			}
    }


    public void Stop_Player_Pistol_Muzzle ()
    {
          if (PistolMuzzleFlash != null) {
              PistolMuzzleFlash.SetActive (false);
          }
    }

    public void Call_Player_Rifle_Muzzle ()
    {
          if (!Dead && PlayerBodyRuntime != null) {
              RifleMuzzleFlash.SetActive (true);
              GameObject Blt = Instantiate (Bullet, EnemyNosel.transform.position, Quaternion.identity) as GameObject;

              // Types 2 to 4 all assign the same value; any other type leaves the bullet prefab's
              // own damage.
              switch (EnemyType) {

                case 2:
                  Blt.GetComponent <Bullet> ().BulletDamage = BulletDamage;
                  break;

                case 3:
                  Blt.GetComponent <Bullet> ().BulletDamage = BulletDamage;
                  break;

                case 4:
                  Blt.GetComponent <Bullet> ().BulletDamage = BulletDamage;
                  break;
               }

              Blt.tag = "EnemyBullet";
              Blt.transform.LookAt (PlayerBody.transform.position);
              // The clip is indexed by EnemyType, so EnemyFire needs an entry for each type that
              // fires rifles.
              gameObject.GetComponent <AudioSource> ().PlayOneShot (EnemyFire [EnemyType]);
          } else {
              Enemy_Anim.SetBool ("Attack", false);
              Enemy_Anim.SetBool ("Walk", false);
              StopAllCoroutines ();
          }
     }


     public void Stop_Player_Rifle_Muzzle ()
     {
          RifleMuzzleFlash.SetActive (false);
     }

      #endregion


     #region Damage Mechanism

     public void Enemy_Hit (int Damage)
     {		 
          // Damage applies only while Life is above zero, so death comes on the next hit after
          // Life reaches zero or below. For example, Life 50 takes hits of 30: 20, then -10, and
          // the third hit calls Die.
          if (Life > 0)
          {
              Life = Life - Damage;
              // The bar shrinks by a fixed 0.07 per hit whatever the damage amount.
              EnemyHealth.transform.localScale -= new Vector3 (0.07f,0,0);
          } 
          else if (DieCheck==false)
          {
                 Die ();
          }
	  }
		
     public void Die ()
     {
             DeadBody.SetActive (true);
             // Disabling this component stops Update, so the enemy no longer chases, turns or
             // fires.
             gameObject.GetComponent <Enemy_Controller> ().enabled = false;
             EnemyBody.GetComponent<BoxCollider> ().enabled = false;
	         DestroyedBody.SetActive (false);
             Dead = true;
             // Random.Range(0, 4) picks an index from 0 to 3, so EnemyDie needs four clips.
             gameObject.GetComponent <AudioSource> ().PlayOneShot (EnemyDie [Random.Range (0, 4)]);
             GameManager.Instance.Proceed ();
             GameManager.Instance.EnemyKilled_Score(EnemyType);
             // Detaching the dead body's weapon lets it stay in the scene on its own, apart from
             // the enemy's hierarchy.
             DeadBody_Weapon[EnemyType].transform.parent = null;
             DieCheck = true;
             
     }

     public void Kick ()
     {
         Enemy_Anim.SetBool("Kicked", true);
         // Update reads Kicked to push the enemy back until StopKick runs after 0.5 s.
         Invoke("StopKick", 0.5f);
         Kicked = true;
     }

     void StopKick ()
     {
         Enemy_Anim.SetBool("Kicked", false);
         // Both flashes are hidden because a kick can interrupt a shot while its flash is showing.
         Stop_Player_Pistol_Muzzle ();
         Stop_Player_Rifle_Muzzle ();
         Kicked = false;
     }

     #endregion
}
