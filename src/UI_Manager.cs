/*
 * Runs the in-game HUD for one level. Start reads the Player_Controller and GameManager singletons
 * to size the health, armor and goal sliders, and other scripts then call the public methods to
 * refresh the bullet count, the bars, the weapon icons and the reload progress. Pause, game over
 * and level finish each show a panel and use Invoke to stop time 2.5 seconds later; Resume cancels
 * that pending call. LevelFinished turns remaining health into stars, unlocks the next level and
 * adds coins in PlayerPrefs, so Reward_Coins must be stored before either reward method runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UI_Manager : MonoBehaviour {
	
	public GameObject[] Weapon_Image;
	public GameObject[] Goal_Image;
	public GameObject[] Score_Stars;
	public GameObject[]PlayerMsgs;
	
	public GameObject Player;
    
    public GameObject InGameGUI;
    public GameObject Pause_GUI;
	
	public GameObject GameOver_GUI;
	public GameObject GameCompete_GUI;

    public GameObject DarkScreen;
    public GameObject Hint;
    public GameObject Radar_Cam;
    public GameObject GAV3;
    public Text B_RB;
    public Text Health_Text;
    public Text Armor_Text;
	public Text Coins_Text;
	public Text Scores_Text;
	public Text CoinsEarned_Text;
    public Text MissionDescription;
    public Text MissionDescription_S;
	public Text[] Goal_Text;
	

	
	public Player_Controller P_C;
	public Slider Armour;
	public Slider Life;
	public Slider Pri_Reloading;
	public Slider Sec_Reloading;
	public Slider Goal;
    #region Singleton: UI_Manager
    public static UI_Manager Instance;

    /// <summary>
    /// Only the first instance registers itself; a later instance leaves Instance unchanged but is
    /// not destroyed.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    #endregion

    public bool GameOver_Check;
    public bool LevelFinshed_Check;




    /// <summary>
    /// Never reset in the code shown, so it starts at 0 and keeps whatever LevelFinished last
    /// assigned.
    /// </summary>
    int Stars;
	int Reward_Coins;
	public AudioClip GameOver_Sound;
	public AudioClip GameComplete_Sound;
	
	/// <summary>
	/// Player_Controller.Instance and GameManager.Instance must already be set, because both are
	/// read at once; Bullet_Counter is called only after P_C is assigned since it reads P_C.
	/// </summary>
	void Start () {
        GAV3 = GameObject.Find("Analytics");    
        Player = GameObject.Find("Player");
		P_C    = Player_Controller.Instance;
        Bullet_Counter();
		// maxValue is set before value, because a Slider clamps value to its range and would
		// otherwise cut it to the old maximum.
		Armour.maxValue = P_C.Player_Armor;
		Life.maxValue = P_C.Player_Health;
		Armour.value = P_C.Player_Armor;
		Life.value = P_C.Player_Health;
		Coins_Text.text = PlayerPrefs.GetInt("TotalCoins",0).ToString();
		// The level's mode code picks the goal icon and slider range: "D" uses the level's target
		// distance, "S" uses L_Time, and "KC" uses the enemy count and starts the bar full; any
		// other code shows no goal icon.
		switch (GameManager.Instance.Levelmode[GameManager.Instance.Level_No])
		{
		      case "D":
				Goal_Image[0].SetActive(true);
				Goal.maxValue = GameManager.Instance.TargetDistance[GameManager.Instance.Level_No];	
				break;
			  case "S":
				Goal_Image[1].SetActive(true);
				Goal.maxValue = GameManager.Instance.L_Time;
				break;
			  case "KC":
				Goal_Image[2].SetActive(true);
				Goal.maxValue = GameManager.Instance.TotalEnemies[GameManager.Instance.Level_No];
				Goal.value    = Goal.maxValue;
				break;
		}
		
		
		// Shows the raw slider value with a percent sign, so a health of 120 displays as "120%".
		Armor_Text.text ="" + Armour.value +"%";
		Health_Text.text ="" + Life.value +"%";
		GameManager.Instance.Call_Admob_HideBanner();
        // The description is indexed by the saved LevelNo, while the goal above uses
        // GameManager.Level_No; HideText removes it after 4.5 seconds.
        MissionDescription.text = MainMenu.Instance.Descriptions[PlayerPrefs.GetInt("LevelNo", 0)];
        Invoke("HideText", 4.5f); 
    }

    public void HideText()
    {
        MissionDescription.gameObject.SetActive(false);
    }
	
	void Update () {
	}
	
	public void Change_Weapon_Image()
	{

		// The animator's Weapon value picks the icon: 1 shows image 0 and hides images 1 to 4, and
		// 2 hides image 0 and shows the image matching Player_Sec_Weapon 1 to 4; any other value
		// changes nothing.
		switch(P_C.Soldier_Anim.GetInteger("Weapon"))
		{
			case 1:
				for(int i = 1; i <= 4; i++)
				{
					Weapon_Image[i].SetActive(false);
				}
				Weapon_Image[0].SetActive(true);
                B_RB.text = P_C.Pri_Loaded_Bullets.ToString() + "/" + P_C.Pri_Remaning_Bullets.ToString();
                break;
			case 2:
				Weapon_Image[0].SetActive(false);
                B_RB.text = P_C.Sec_Loaded_Bullets.ToString() + "/" + P_C.Sec_Remaning_Bullets.ToString();
                switch(P_C.Player_Sec_Weapon)
				{
					case 1:
						Weapon_Image[1].SetActive(true);
						break;
					case 2:
						Weapon_Image[2].SetActive(true);
						break;
					case 3:
						Weapon_Image[3].SetActive(true);
						break;
					case 4:
						Weapon_Image[4].SetActive(true);
						break;
				}
				break;
		}
	}
	public void Bullet_Counter()
	{
		switch(P_C.Soldier_Anim.GetInteger("Weapon"))
		{
			case 1:
                B_RB.text = P_C.Pri_Loaded_Bullets.ToString() + "/" + P_C.Pri_Remaning_Bullets.ToString();
                break;
			case 2:
				B_RB.text = P_C.Sec_Loaded_Bullets.ToString() + "/" + P_C.Sec_Remaning_Bullets.ToString();
                break;
		}
	}
	
	public void BulletEffect_OnArmour()
	{
		Armour.value = P_C.Player_Armor;
		Armor_Text.text ="" + Armour.value +"%";
	}
	
	public void BulletEffect_OnLife()
	{
		// Once the life slider reaches 0, health changes no longer update the bar or text.
		if(Life.value>0)
		{
		Life.value = P_C.Player_Health;
		Health_Text.text ="" + Life.value +"%";
		}
	}
	
	/// <summary>
	/// Resets the bar to empty and uses the reload time in seconds as its maximum, then PW_R fills
	/// it.
	/// </summary>
	public void Primary_Weapon_Reload()
	{
		Pri_Reloading.gameObject.SetActive(true);
		Pri_Reloading.value = 0;
		Pri_Reloading.maxValue = P_C.Pri_Weapon_Reloading;
		StartCoroutine(PW_R());
	}
	
	public void Secondary_Weapon_Reload()
	{
		Sec_Reloading.gameObject.SetActive(true);
		Sec_Reloading.value = 0;
		Sec_Reloading.maxValue = P_C.Sec_Weapon_Reloading;
		StartCoroutine(SW_R());
	}
	
	/// <summary>
	/// Each step waits 0.1 seconds, adds 0.1 and starts a new copy of itself, so a reload time of
	/// 3.5 takes about 35 steps. When the bar is full it clears the reloading text and hides the
	/// bar. WaitForSeconds follows Time.timeScale, so the fill halts while time is stopped.
	/// </summary>
	IEnumerator PW_R () 
	{
	    yield return new WaitForSeconds(0.1f);
	    Pri_Reloading.value +=0.1f;
	    if (Pri_Reloading.value < Pri_Reloading.maxValue)
	    {
        	StartCoroutine(PW_R());
        }
        else
        {
        	P_C.StopReloadingText();
        	Pri_Reloading.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Works the same way as PW_R, using the secondary weapon's bar.
    /// </summary>
    IEnumerator SW_R () 
	{
	    yield return new WaitForSeconds(0.1f);
	    Sec_Reloading.value +=0.1f;
	    if (Sec_Reloading.value < Sec_Reloading.maxValue)
	    {
        	StartCoroutine(SW_R());
        }
        else
        {
        	P_C.StopReloadingText();
        	Sec_Reloading.gameObject.SetActive(false);
        }
    }

    public void Pause_Btn()
    {
        InGameGUI.SetActive(false);
        GamePaused();
        // Alpha 0 makes the dark screen invisible, so it covers the screen without tinting it.
        DarkScreen.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        DarkScreen.SetActive(true);
    }
    public void Resume_Btn()
    {
        DarkScreen.SetActive(false);
        // Cancels the stop scheduled by GamePaused, so resuming within 2.5 seconds is not undone
        // by the pending call.
        CancelInvoke("Stop_TimeScale");
        Time.timeScale = 1f;
        Pause_GUI.SetActive(false);
        InGameGUI.SetActive(true);
    }

    public void Home_Btn()
    {
        // Time.timeScale is global and would stay at 0 after the scene load, so it is restored
        // first; Home loads scene 0 and Restart loads scene 1.
        Time.timeScale = 1f;
        Application.LoadLevel(0);
        GameManager.Instance.Call_Admob_Int();
    }
    public void Restart_Btn()
    {
        Time.timeScale = 1f;
        Application.LoadLevel(1);
        GameManager.Instance.Call_Admob_Int();
    }

    public void GamePaused()
    {
        Pause_GUI.SetActive(true);
        // Time stops 2.5 seconds after pausing, not at once.
        Invoke ("Stop_TimeScale", 2.5f);
        // GAV3 is null when no object named "Analytics" was found in Start.
        if (GAV3 != null) //dont send data to the analytics manager if is not present
        {
        GAV3.GetComponent<AnalyticsManager>().LogEvents("GamePlay", "Paused", "" + PlayerPrefs.GetInt("LevelNo", 0));
        }   
        GameManager.Instance.Call_Unity_Int();
    } 
    //******************  Level Over  ***************************

    public void GameOver()
    {
        GameManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(GameOver_Sound);
        Radar_Cam.SetActive(false);
        DarkScreen.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        DarkScreen.SetActive(true);
        GameOver_GUI.SetActive(true);
        Hide_Stop_GUI();
        Invoke("Stop_TimeScale", 2.5f);
        if (GAV3 != null) //dont send data to the analytics manager if is not present
        {
        GAV3.GetComponent<AnalyticsManager>().LogEvents("GamePlay", "GameOver", "" + PlayerPrefs.GetInt("LevelNo", 0));
        }
        GameManager.Instance.Call_Admob_Banner();
    }
    /// <summary>
    /// Score is shown and added to the mode's running total; Coins is stored first because both
    /// reward methods read Reward_Coins.
    /// </summary>
    public void LevelFinished(int Score, int Coins)
    {
		GameManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(GameComplete_Sound);
        Radar_Cam.SetActive(false);
        DarkScreen.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        DarkScreen.SetActive(true);
        Invoke("Stop_TimeScale", 2.5f);
        Scores_Text.text ="" + Score;
		Reward_Coins = Coins;
        // Stars come from remaining health: above 20 up to 30 gives 1, up to 50 gives 2, above 50
        // gives 3. The key joins mode and level, so mode 1 level 3 gives "1Level3", and it is
        // overwritten on every finish. At 20 or below nothing is saved and Stars keeps its earlier
        // value.
        if (Life.value > 20 && Life.value <= 30)
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetInt("LevelMode", 0) + "Level" + PlayerPrefs.GetInt("LevelNo", 0), 1);
            Stars = 1;
        }
        else if (Life.value > 30 && Life.value <= 50)
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetInt("LevelMode", 0) + "Level" + PlayerPrefs.GetInt("LevelNo", 0), 2);
            Stars = 2;
        }
        else if (Life.value > 50)
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetInt("LevelMode", 0) + "Level" + PlayerPrefs.GetInt("LevelNo", 0), 3);
            Stars = 3;
        }

        if (Stars > 0)
        {
            // Turns on the first Stars entries of Score_Stars, so 2 stars activates entries 0 and
            // 1.
            for (int n = 1; n <= Stars; n++)
            {
                Score_Stars[n - 1].SetActive(true);
            }
        }
		
		// For modes 1 to 3, finishing the highest unlocked level (UnlockedLevelsN equals LevelNo)
		// unlocks the next level and pays the full reward, while a replay pays a quarter. The
		// score is added to a running total, not compared as a best. Any other mode gives no coins
		// and no unlock.
		switch (PlayerPrefs.GetInt("LevelMode", 0))
		{
			case 1: 
				if (PlayerPrefs.GetInt("UnlockedLevels1", 0) == PlayerPrefs.GetInt("LevelNo", 0))
				{
				PlayerPrefs.SetInt("UnlockedLevels1", PlayerPrefs.GetInt("UnlockedLevels1", 0) + 1);
				First_Time_Reward();
				}
				else
				{
				After_FT_Reward();
				}
				
				PlayerPrefs.SetInt("HighScore_Mode1", PlayerPrefs.GetInt("HighScore_Mode1", 0) + Score);
				
				break;
			case 2: 
				if (PlayerPrefs.GetInt("UnlockedLevels2", 0) == PlayerPrefs.GetInt("LevelNo", 0))
				{
				PlayerPrefs.SetInt("UnlockedLevels2", PlayerPrefs.GetInt("UnlockedLevels2", 0) + 1);
				First_Time_Reward();
				}
				else
				{
				After_FT_Reward();
				}
				PlayerPrefs.SetInt("HighScore_Mode2", PlayerPrefs.GetInt("HighScore_Mode2", 0) + Score);
				break;
			case 3: 
				if (PlayerPrefs.GetInt("UnlockedLevels3", 0) == PlayerPrefs.GetInt("LevelNo", 0))
				{
				PlayerPrefs.SetInt("UnlockedLevels3", PlayerPrefs.GetInt("UnlockedLevels3", 0) + 1);
				First_Time_Reward();
				}
				else
				{
				After_FT_Reward();
				}
				
				PlayerPrefs.SetInt("HighScore_Mode3", PlayerPrefs.GetInt("HighScore_Mode3", 0) + Score);
				break;
			
		}
		GameCompete_GUI.SetActive(true);
		Hide_Stop_GUI();
		if (GAV3 != null) //dont send data to the analytics manager if is not present
        {
        GAV3.GetComponent<AnalyticsManager>().LogEvents("GamePlay", "Level Complete", "" + PlayerPrefs.GetInt("LevelNo", 0));
        }
		// An unset RateisOver reads as 0, so GamePlayed counts up until that key is set to another
		// value.
		if(PlayerPrefs.GetInt("RateisOver") == 0)
		{
		PlayerPrefs.SetInt("GamePlayed", PlayerPrefs.GetInt("GamePlayed", 0) + 1);
		}
    }
	private void First_Time_Reward()
	{
		// With TotalCoins 100, Reward_Coins 20 and a level reward of 40, this saves 160; the text
		// shows the new total, not the amount earned.
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + Reward_Coins + GameManager.Instance.Reward[PlayerPrefs.GetInt("LevelNo",0)]);
		int Coins = PlayerPrefs.GetInt("TotalCoins",0);
		CoinsEarned_Text.text = "" + Coins;
	}
	private void After_FT_Reward()
	{
		// The level reward is divided as an integer, so with the same numbers 40/4 adds 10 and the
		// total becomes 130; a reward of 3 adds 0.
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + Reward_Coins + (GameManager.Instance.Reward[PlayerPrefs.GetInt("LevelNo", 0)]/4));
		int Coins = PlayerPrefs.GetInt("TotalCoins", 0);
		CoinsEarned_Text.text = "" + Coins;
	}
    public void Hide_Stop_GUI()
    {
        InGameGUI.SetActive(false);
    }
    private void Stop_TimeScale()
    {
        Time.timeScale = 0f;
    }
}
