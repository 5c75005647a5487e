/*
 * Holds the upgrade tables for the primary weapon, four secondary weapons and player health, with
 * six upgrade levels in each table. Awake fills the tables, and then Start reads the saved upgrade
 * levels from PlayerPrefs and copies the matching values into the public stat fields that other
 * code reads. Only the secondary weapon chosen by the "Secondary_Weapon" key gets its fields
 * filled; the fields of the other secondary weapons keep their default values. A saved level
 * outside 0 to 5 makes a lookup throw IndexOutOfRangeException.
 */
using UnityEngine;

public class UpGrades : MonoBehaviour {

    #region Singleton: UpGrades
    /// <summary>
    /// Set in Awake; the first instance keeps it.
    /// </summary>
    public static UpGrades Instance;
    #endregion
	
	public GameObject Player;
	
	public int PrimaryWeaponDamage;
	public int PriamryWeaponMagazine;
	public int PriamryWeaponBullets;

    public int SecondaryWeapon_M4A1_Damage;
    public int SecondaryWeapon_M4A1_Magazine;
    public int SecondaryWeapon_M4A1_Bullets;

    public int SecondaryWeapon_AK47_Damage;
    public int SecondaryWeapon_AK47_Magazine;
    public int SecondaryWeapon_AK47_Bullets;

    public int SecondaryWeapon_AK5C_Damage;
    public int SecondaryWeapon_AK5C_Magazine;
    public int SecondaryWeapon_AK5C_Bullets;

    public int SecondaryWeapon_M60E4_Damage;
    public int SecondaryWeapon_M60E4_Magazine;
    public int SecondaryWeapon_M60E4_Bullets;
	
	public int Player_Health;
	
	public float PrimaryWeaponReloading;

    public float SecondaryWeapon_M4A1_Reloading;
    public float SecondaryWeapon_AK47_Reloading;
    public float SecondaryWeapon_AK5C_Reloading;
    public float SecondaryWeapon_M60E4_Reloading;

    public int[] PBD;//Primary Weapon Base damage
    public int[] PMC;//Primary Weapon Magazine Count
	public int[] PB;//Primary Weapon Total Rounds
    //Player Health is Same for all weapons
	
	public int[] SM4_BD; //Damage of the M4A1 (Secondary Weapon)
	public int[] SM4_MC; //Magazine count
	public int[] SM4_B;  //Total rounds
	
	public int[] SAK_BD; //Damage of the AK47 (Secondary Weapon)
	public int[] SAK_MC; //Magazine count
	public int[] SAK_B;  //Total rounds
	
	public int[] SAKC_BD; //Damage of the AK5C (Secondary Weapon)
	public int[] SAKC_MC; //Magazine count
	public int[] SAKC_B;  //Total rounds

    public int[] SME_BD; //Damage of the M60E4 (Secondary Weapon)
    public int[] SME_MC; //Magazine count
    public int[] SME_B;  //Total rounds
	
	public int[] PH; //Player Health
	
	/// <summary>
	/// Reload times in seconds for each upgrade level, falling from 3.5 at level 0 to 1 at level 5.
	/// </summary>
	public float[] PRS;
	public float[] SM4_RS;
	public float[] SAK_RS;
	public float[] SAKC_RS;
    public float[] SME_RS; 


    /// <summary>
    /// The tables are assigned here, so they replace any values set in the inspector, and they are
    /// ready before Start uses them.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }	
		PBD = new int[] {15,20, 25, 30, 35, 40};         //Primary Weapon Damage
		PMC = new int[]{6,9,12,18,20,22};                 //Primary Weapon Magazines Count
		PB  = new int[]{15,20,25,30,45,65};               // Primary Weapon Bullets
		PRS = new float[]{3.5f,3f,2.5f,2,1.5f,1};                //Primary Weapon Reload Speed
		SM4_BD = new int[]{20,25,30,35,40,45};         //Damge of M4A1
		SM4_MC = new int[]{12,16,22,24,28,30};        //Magazine Count
		SM4_B  = new int[]{45,65,85,110,150,200};      //Bullets 
		SM4_RS = new float[]{3.5f,3f,2.5f,2,1.5f,1};    //Reloading Speed
		SAK_BD = new int[]{25,30,35,40,45,50}; //AK47
		SAK_MC = new int[]{18,21,24,27,30,33};
		SAK_B  = new int[]{30,55,85,120,160,220};
		SAK_RS = new float[]{3.5f,3f,2.5f,2,1.5f,1};
		SAKC_BD = new int[]{30,35,40,45,50,55};
		SAKC_MC = new int[]{21,24,27,30,33,36};
		SAKC_B  = new int[]{35,60,95,130,170,235};
		SAKC_RS = new float[]{3.5f,3f,2.5f,2,1.5f,1};
		SME_BD = new int[]{35, 40, 45, 50, 55, 60 };
		SME_MC = new int[]{36, 40, 44, 48, 52, 55 };
		SME_B  = new int[]{45, 75, 100, 140, 180, 250 };
		SME_RS = new float[]{3.5f, 3f, 2.5f, 2, 1.5f, 1 };
		
		PH = new int[]{120,150,180,200,225,250};
    }
	void Start () {
		Player = GameObject.Find("Player");		
		// The keys are passed in the order damage, magazine, reload, bullets, which matches the
		// parameter order. For example, P_D 2, P_M 0, P_R 5 and P_B 1 give damage 25, magazine 6,
		// reload 1 and bullets 20.
		SetPrimaryWeapon(PlayerPrefs.GetInt("P_D",0),PlayerPrefs.GetInt("P_M",0),PlayerPrefs.GetInt("P_R",0),PlayerPrefs.GetInt("P_B",0));
		
		// An unset PlayerLife reads as 0, which gives 120 health.
		Player_Health = PH[PlayerPrefs.GetInt("PlayerLife",0)];
		
		// 0, the value when the key is unset, matches no case, so no secondary weapon stats are
		// loaded.
		switch(PlayerPrefs.GetInt("Secondary_Weapon",0))
		{
			case 1:
				SetSecondaryWeapon_M4A1(PlayerPrefs.GetInt("M4A1_D",0),PlayerPrefs.GetInt("M4A1_M",0),PlayerPrefs.GetInt("M4A1_R",0),PlayerPrefs.GetInt("M4A1_B",0));
				break;
			case 2:
				SetSecondaryWeapon_AK47(PlayerPrefs.GetInt("AK47_D",0),PlayerPrefs.GetInt("AK47_M",0),PlayerPrefs.GetInt("AK47_R",0),PlayerPrefs.GetInt("AK47_B",0));
				break;
			case 3:
				SetSecondaryWeapon_AK5C(PlayerPrefs.GetInt("AK5C_D",0),PlayerPrefs.GetInt("AK5C_M",0),PlayerPrefs.GetInt("AK5C_R",0),PlayerPrefs.GetInt("AK5C_B",0));
				break;
            case 4:
                SetSecondaryWeapon_M60E4(PlayerPrefs.GetInt("M60E4_D", 0), PlayerPrefs.GetInt("M60E4_M", 0), PlayerPrefs.GetInt("M60E4_R", 0), PlayerPrefs.GetInt("M60E4_B", 0));
                break;
		}
	}
	
	/// <summary>
	/// Each argument is an upgrade level used as an index into its own table, so the four stats can
	/// be upgraded separately.
	/// </summary>
	public void SetPrimaryWeapon(int PBD_V,int PMC_V, int PRS_V, int PB_V)
	{
		PrimaryWeaponDamage =  PBD[PBD_V];
		PriamryWeaponMagazine = PMC[PMC_V];
		PrimaryWeaponReloading = PRS[PRS_V];
		PriamryWeaponBullets = PB[PB_V];
	}
	
	/// <summary>
	/// Same lookup as SetPrimaryWeapon, using the M4A1 tables; for example, level 3 for bullets
	/// gives 110.
	/// </summary>
	public void SetSecondaryWeapon_M4A1(int SM4_BD_V, int SM4_MC_V, int SM4_RS_V, int SM4_B_V)
	{
        SecondaryWeapon_M4A1_Damage = SM4_BD[SM4_BD_V];
        SecondaryWeapon_M4A1_Magazine = SM4_MC[SM4_MC_V];
        SecondaryWeapon_M4A1_Reloading = SM4_RS[SM4_RS_V];
        SecondaryWeapon_M4A1_Bullets = SM4_B[SM4_B_V];
    }
	public void SetSecondaryWeapon_AK47(int SAK_BD_V, int SAK_MC_V, int SAK_RS_V, int SAK_B_V)
	{
		
        SecondaryWeapon_AK47_Damage = SAK_BD[SAK_BD_V];
        SecondaryWeapon_AK47_Magazine = SAK_MC[SAK_MC_V];
        SecondaryWeapon_AK47_Reloading = SAK_RS[SAK_RS_V];
        SecondaryWeapon_AK47_Bullets = SAK_B[SAK_B_V];
    }
	public void SetSecondaryWeapon_AK5C(int SAKC_BD_V, int SAKC_MC_V, int SAKC_RS_V, int SAKC_B_V)
	{
        SecondaryWeapon_AK5C_Damage = SAKC_BD[SAKC_BD_V];
        SecondaryWeapon_AK5C_Magazine = SAKC_MC[SAKC_MC_V];
        SecondaryWeapon_AK5C_Reloading = SAKC_RS[SAKC_RS_V];
        SecondaryWeapon_AK5C_Bullets = SAKC_B[SAKC_B_V];
	}
    /// <summary>
    /// Uses the M60E4 tables; its magazine table rises by 4 at each level, except for the last step
    /// from 52 to 55.
    /// </summary>
    public void SetSecondaryWeapon_M60E4(int SME_BD_V, int SME_MC_V, int SME_RS_V, int SME_B_V)
    {
        SecondaryWeapon_M60E4_Damage = SME_BD[SME_BD_V];
        SecondaryWeapon_M60E4_Magazine = SME_MC[SME_MC_V];
        SecondaryWeapon_M60E4_Reloading = SME_RS[SME_RS_V];
        SecondaryWeapon_M60E4_Bullets = SME_B[SME_B_V];
    }
}
