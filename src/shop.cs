/*
 * Runs the pre-game shop screen and keeps all of its state in PlayerPrefs: the coin balance, which
 * weapons are owned, the upgrade level of each weapon stat, consumables and two onboarding
 * counters. Start reads those keys to set up buttons and labels. The public handlers, wired to UI
 * buttons, change the stored values and then redraw the affected objects. The weapon browser
 * shares WeaponNo across methods, and when it changes, Check_Weapon_Status,
 * CloseOthers_Upgrade_Status, Assign_Upgrade_Prices and Weapons_Upgrade_Status run in that order.
 * That order lets the cached prices match the stored levels before they are shown. The play button
 * starts an async load of scene 1, and Update drives the loading bar from it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every GameObject and Text array below is indexed by fixed positions that the methods assume, so
/// the arrays must be filled in that order.
/// </summary>
public class shop : MonoBehaviour
{
	/// <summary>
	/// Shown by Start while the FirstTime counter is below 2, and closed by FirstWarning_Back_Btn.
	/// </summary>
	public GameObject FirstTimeWarning;
	
	/// <summary>
	/// Arrow_Indicator1 is retired when FirstTimeBtns reaches 1, on the first Right press.
	/// Arrow_Indicator2 is retired when the counter reaches 2, on the first equip of slot 1.
	/// </summary>
	public GameObject Arrow_Indicator1;
	public GameObject Arrow_Indicator2;
	
	/// <summary>
	/// ShopPlay_Btn assigns asyn before setting Load. Update reads asyn every frame once Load is
	/// true, so that order has to hold.
	/// </summary>
	bool Load;
	AsyncOperation asyn;
	
	
	/// <summary>
	/// OtherObjects and Active_Btns are parallel by tab: 0 coins, 1 weapons, 2 medkits, 3 armours,
	/// 4 air strike. CloseAll takes its count from OtherObjects but also indexes Active_Btns, so
	/// Active_Btns needs at least as many entries.
	/// </summary>
	public GameObject[] OtherObjects;
	public GameObject[] Active_Btns;
	/// <summary>
	/// The first three entries are hidden during onboarding, and the first secondary weapon equip
	/// shows them again.
	/// </summary>
	public GameObject[] StoreInvenotry_Btns;
	
	public GameObject Warning_PopUp;
	public GameObject Purchased_PopUp;
	public GameObject PlayOff_Btn;
	public GameObject LoadingScreen;
	public GameObject AlreadyEquip_PopUp;
	
	/// <summary>
	/// Index of the weapon on display, kept between 0 and 4 by Left_Btn and Right_Btn. Every weapon
	/// array and upgrade key array is indexed by it.
	/// </summary>
	int WeaponNo = 0;
	int count = 0;
	/// <summary>
	/// Weapons, Weapon_Equpped and Equip_Weapon are parallel by WeaponNo and have five entries.
	/// Each Weapons entry needs a child named "Buy", which the code finds by name.
	/// </summary>
	public GameObject[] Weapons;
	public GameObject[] Weapon_Equpped;
	public GameObject[] Equip_Weapon;
	/// <summary>
	/// The two browse arrows. They stay hidden until the pistol is owned, which keeps WeaponNo at 0
	/// until then.
	/// </summary>
	public GameObject[] LR_Btns;
	
	
	public Text[] Equipped_Others;	// Medkit, Armor, Grenades, Coins

	public GameObject Reloading_U_Btn;
	public GameObject BulletDamage_U_Btn;
	public GameObject Magazine_U_Btn;
	public GameObject Bullets_U_Btn;

	/// <summary>
	/// Each array holds one bar object per level, at indexes 0 to 5. CloseOthers_Upgrade_Status
	/// clears all six, and Weapons_Upgrade_Status lights index 0 through the stored level, so level
	/// 2 shows three bars.
	/// </summary>
	public GameObject[] ReloadingTime;
	public GameObject[] BulletDamage;
	public GameObject[] MagazineCapacity;
	public GameObject[] BulletClip;

	/// <summary>
	/// The four upgrade buttons. Active_Weapon_Upgrades_Btn shows them only when the FirstTime
	/// counter is at least 2.
	/// </summary>
	public GameObject[] PriceBtn;

	/// <summary>
	/// The order is 0 reloading, 1 damage, 2 magazine and 3 bullets, which differs from the order
	/// of the price fields.
	/// </summary>
	public Text[] U_Prices;

	/// <summary>
	/// These keys are parallel to the Weapons order. Entry WeaponNo holds the stored upgrade level, from
	/// 0 to 5, of that weapon's stat.
	/// </summary>
	string[] W_D_Upgrade = { "P_D", "M4A1_D", "AK47_D", "AK5C_D", "M60E4_D" };
	string[] W_M_Upgrade = { "P_M", "M4A1_M", "AK47_M", "AK5C_M", "M60E4_M" };
	string[] W_R_Upgrade = { "P_R", "M4A1_R", "AK47_R", "AK5C_R", "M60E4_R" };
	string[] W_B_Upgrade = { "P_B", "M4A1_B", "AK47_B", "AK5C_B", "M60E4_B" };
	string[] Prices = { "P_U", "S_M4U", "S_AKU", "S_AKCU", "S_M6U"};

	/// <summary>
	/// The cost of the next level of each stat for the current WeaponNo, filled by
	/// Assign_Upgrade_Prices. They keep their old values until that method runs again.
	/// </summary>
	int WeaponsDamagePrice;
	int WeaponsMagazinePrice;
	int WeaponsReloadingPrice;
	int WeaponsBulletsPrice;
	/// <summary>
	/// Per-weapon price tables, indexed by the current level, so entry n is the cost of going from
	/// level n to n+1. With M4 damage at level 2, the next step costs S_M4U[2] = 800. Entry 5 is 0,
	/// which Weapons_Upgrade_Status takes as maxed and uses to hide the price.
	/// </summary>
	int[] P_U = { 180, 360, 770, 1000, 1200, 0 };
	int[] S_M4U = { 425, 800, 1220, 1680, 2250, 0 };
	int[] S_AKU = { 870, 1250, 1800, 2565, 3200, 0 };

	int[] S_AKCU = { 1345, 1900, 2255, 2895, 3300, 0 };
	int[] S_M6U = { 1800, 2450, 2975, 3600, 4500, 0 };



	/// <summary>
	/// Set by the first shop whose Start runs. Later instances leave it unchanged.
	/// </summary>
	public static shop Instance;

	void Start()
	{
		if (Instance == null)
		{
			Instance = this;
		}

		// Each pistol purchase or secondary equip adds one to FirstTime while it is below 2, and 2
		// means onboarding is finished. In that case the PlayOff button is hidden and the price
		// cache is filled.
		if (PlayerPrefs.GetInt("FirstTime", 0) >= 2)
		{
			Check_Weapon_Status();
			CloseOthers_Upgrade_Status();
			PlayOff_Btn.SetActive(false);
			Assign_Upgrade_Prices();
		}
		else
		{
			// During onboarding the price cache is not filled, so all four prices stay at 0 when
			// Weapons_Upgrade_Status runs below.
			Check_Weapon_Status();
			FirstTimeWarning.SetActive(true);
			for (int i = 0; i <= 2; i++)
			{
				StoreInvenotry_Btns[i].SetActive(false);
			}
			De_Active_Weapon_Upgrades_Btn();
		}

		// FirstTimeBtns counts the arrow hints already dismissed: 1 hides the first arrow, and 2
		// hides both.
		if (PlayerPrefs.GetInt("FirstTimeBtns", 0) == 1)
		{
			Arrow_Indicator1.SetActive(false);
		}
		else if (PlayerPrefs.GetInt("FirstTimeBtns", 0) == 2)
		{
			Arrow_Indicator1.SetActive(false);
			Arrow_Indicator2.SetActive(false);
		}

		// Without the pistol, the arrows are hidden, so the player cannot leave slot 0 until
		// Buy_Weapon case 0 shows them.
		if (PlayerPrefs.GetInt("Pistol", 0) == 0)
		{
			for (int i = 0; i <= 1; i++)
			{
				LR_Btns[i].SetActive(false);
			}
		}

		// These label formats match the ones the purchase handlers write, so the text looks the
		// same after a purchase.
		Equipped_Others[0].text = "120 + " + PlayerPrefs.GetInt("Medkit", 0).ToString();
		Equipped_Others[1].text = PlayerPrefs.GetInt("Armor", 0).ToString() + "%";
		Equipped_Others[2].text = "+ " + PlayerPrefs.GetInt("Grenades", 0).ToString();
		Equipped_Others[3].text = PlayerPrefs.GetInt("TotalCoins", 0).ToString();

		// Runs in both branches. In the onboarding branch the prices are 0, so the parents of all
		// four price labels get hidden.
		Weapons_Upgrade_Status();
	}

	/// <summary>
	/// Copies the async load progress into the main menu's loading bar fill.
	/// </summary>
	void LoadBar()
	{
		MainMenu.Instance.LoadingBar.fillAmount = asyn.progress;
	}

	/// <summary>
	/// Polls only after ShopPlay_Btn has set Load.
	/// </summary>
	void Update()
	{
		if (Load)
		{
			LoadBar();
		}
	}

	void Btn_Sound()
	{
		MainMenu.Instance.Btn_Sound();
	}

	/// <summary>
	/// The banner is hidden unless AddsFree is set. LoadLevelAsync(1) loads build index 1, and the
	/// Load flag lets Update track it.
	/// </summary>
	public void ShopPlay_Btn()
	{		
		LoadingScreen.SetActive(true);
		Btn_Sound();

		if (PlayerPrefs.GetInt("AddsFree", 0) == 0)
		{
			GoogleMobileAdsImplement.Instance.HideBanner();
		}

		asyn = Application.LoadLevelAsync(1);
		Load = true;
	}

	/// <summary>
	/// Also reached from Warning_Buy_Btn, and it logs an analytics event on every view.
	/// </summary>
	public void Coins_Btn()
	{
		CloseAll();
		Active_Btns[0].SetActive(true);
		OtherObjects[0].SetActive(true);

		Btn_Sound();

		// Analytics Management Calls
		AnalyticsManager.Instance.LogEvents("Shop","Coins","Viewing");
	}

	/// <summary>
	/// The tab handlers share one pattern: close every tab, then activate the button and panel at
	/// the same index.
	/// </summary>
	public void Weapons_Btn()
	{
		CloseAll();
		Active_Btns[1].SetActive(true);
		OtherObjects[1].SetActive(true);
		Btn_Sound();
	}

	public void Medi_kits_Btn()
	{
		CloseAll();
		Active_Btns[2].SetActive(true);
		OtherObjects[2].SetActive(true);
		Btn_Sound();
	}

	public void Armours_Btn()
	{
		CloseAll();
		Active_Btns[3].SetActive(true);
		OtherObjects[3].SetActive(true);
		Btn_Sound();
	}

	public void AirStrike_Btn()
	{
		CloseAll();
		Active_Btns[4].SetActive(true);
		OtherObjects[4].SetActive(true);
		Btn_Sound();
	}

	/// <summary>
	/// Hands control back to the main menu's level selection and clears its LS_Check flag.
	/// </summary>
	public void ShopBack_Btn()
	{
		MainMenu.Instance.LevelSelection.SetActive(true);
		MainMenu.Instance.Shop.SetActive(false);
		MainMenu.Instance.LS_Check = false;
		Btn_Sound();
	}

	/// <summary>
	/// Hides both the highlight button and the panel for every tab index.
	/// </summary>
	public void CloseAll()
	{
		for (int i = 0; i <= OtherObjects.Length - 1; i++)
		{
			Active_Btns[i].SetActive(false);
			OtherObjects[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Any of the three popups may be open, so all of them are closed together.
	/// </summary>
	public void Warning_Back_Btn()
    {
		Purchased_PopUp.SetActive(false);
        Warning_PopUp.SetActive(false);
		AlreadyEquip_PopUp.SetActive(false);
		Btn_Sound();
	}

	public void FirstWarning_Back_Btn()
    {
		FirstTimeWarning.SetActive(false);
		Btn_Sound();
	}

	/// <summary>
	/// From the not-enough-coins popup, goes straight to the coins tab.
	/// </summary>
	public void Warning_Buy_Btn()
    {
		Purchased_PopUp.SetActive(false);
		Warning_PopUp.SetActive(false);
		AlreadyEquip_PopUp.SetActive(false);

		Coins_Btn();
	}

	public void Left_Btn()
	{
		// Switching weapons hides every weapon first and then rebuilds the status, price and
		// upgrade bars for the new WeaponNo. Order matters here: bars must be cleared before
		// Weapons_Upgrade_Status reactivates up to the new level, or the previous weapon's bars
		// would remain visible.
		if (WeaponNo > 0)
		{
			CloseOther_Weapons();

			WeaponNo--;
			Weapons[WeaponNo].SetActive(true);

			Check_Weapon_Status();
			CloseOthers_Upgrade_Status();
			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();

			Btn_Sound();
		}
	}

	/// <summary>
	/// Mirrors Left_Btn with an upper bound of slot 4. The first successful press also retires the
	/// first arrow hint by moving FirstTimeBtns from 0 to 1.
	/// </summary>
	public void Right_Btn()
	{
		if (WeaponNo < 4)
		{
			CloseOther_Weapons();

			WeaponNo++;
			Weapons[WeaponNo].SetActive(true);

			Check_Weapon_Status();
			CloseOthers_Upgrade_Status();
			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();

			Btn_Sound();

			if (PlayerPrefs.GetInt("FirstTimeBtns", 0) <= 0)
			{
				Arrow_Indicator1.SetActive(false);
				PlayerPrefs.SetInt("FirstTimeBtns", PlayerPrefs.GetInt("FirstTimeBtns", 0) + 1);
			}
		}
	}

	/// <summary>
	/// This refreshes the buy, equip and upgrade controls for WeaponNo from its ownership flag. The
	/// pistol counts as equipped once owned. For other weapons, Close_OtherEquipped decides between
	/// the equipped marker and the equip button.
	/// </summary>
	public void Check_Weapon_Status()
	{
		switch (WeaponNo)
		{
			case 0:
				if (PlayerPrefs.GetInt("Pistol", 0) == 1)
				{
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Weapon_Equpped[WeaponNo].SetActive(true);
					Active_Weapon_Upgrades_Btn();
				}
				else
				{
					// An unowned weapon shows no upgrade buttons or bars, so nothing can be
					// upgraded before purchase.
					De_Active_Weapon_Upgrades_Btn();
					CloseOthers_Upgrade_Status();
				}
				break;
			case 1:
				if (PlayerPrefs.GetInt("M4", 0) == 1)
				{
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Close_OtherEquipped();
					Active_Weapon_Upgrades_Btn();
				}
				else
				{
					De_Active_Weapon_Upgrades_Btn();
					CloseOthers_Upgrade_Status();
				}
				break;
			case 2:
				if (PlayerPrefs.GetInt("AK", 0) == 1)
				{
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Close_OtherEquipped();
					Active_Weapon_Upgrades_Btn();
				}
				else
				{
					De_Active_Weapon_Upgrades_Btn();
					CloseOthers_Upgrade_Status();
				}
				break;
			case 3:
				if (PlayerPrefs.GetInt("AKC", 0) == 1)
				{
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Close_OtherEquipped();
					Active_Weapon_Upgrades_Btn();
				}
				else
				{
					De_Active_Weapon_Upgrades_Btn();
					CloseOthers_Upgrade_Status();
				}
				break;
			case 4:
				if (PlayerPrefs.GetInt("MG", 0) == 1)
				{
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Close_OtherEquipped();
					Active_Weapon_Upgrades_Btn();
				}
				else
				{
					De_Active_Weapon_Upgrades_Btn();
					CloseOthers_Upgrade_Status();
				}
				break;
		}
	}

	/// <summary>
	/// Gated by the onboarding counter, so owning a weapon during onboarding does not reveal the
	/// upgrade buttons.
	/// </summary>
	public void Active_Weapon_Upgrades_Btn()
	{
		if (PlayerPrefs.GetInt("FirstTime", 0) >= 2)
		{
			for (int i = 0; i <= 3; i++)
			{
				PriceBtn[i].SetActive(true);
			}
		}
	}

	public void De_Active_Weapon_Upgrades_Btn()
	{
		for (int i = 0; i <= 3; i++)
		{
			PriceBtn[i].SetActive(false);
		}
	}

	/// <summary>
	/// Hides all five weapons, so only the one the caller activates afterwards stays visible.
	/// </summary>
	public void CloseOther_Weapons()
	{
		for (int i = 0; i <= 4; i++)
		{
			Weapons[i].SetActive(false);
		}
	}

	/// <summary>
	/// Costs by slot are 1500, 4500, 18000, 29575 and 66000 coins, so buying slot 2 with 20000
	/// coins leaves 2000. On a shortfall only the warning popup appears and nothing is stored.
	/// </summary>
	public void Buy_Weapon()
	{
		switch (WeaponNo)
		{
			case 0:
				if (PlayerPrefs.GetInt("TotalCoins", 0) >= 1500)
				{
					PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 1500);
					PlayerPrefs.SetInt("Pistol", 1);
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					// The pistol is marked equipped at once and unlocks the browse arrows. The
					// other weapons get an Equip button instead.
					Weapon_Equpped[WeaponNo].SetActive(true);

					for (int i = 0; i <= 1; i++)
					{
						LR_Btns[i].SetActive(true);
					}

					// Buying the pistol counts as one of the two onboarding steps.
					if (PlayerPrefs.GetInt("FirstTime", 0) < 2)
					{
						PlayerPrefs.SetInt("FirstTime", PlayerPrefs.GetInt("FirstTime", 0) + 1);
					}
					
					Active_Weapon_Upgrades_Btn();
					Weapons_Upgrade_Status();
					Purchased();
				}
				else
				{
					Warning_PopUp.SetActive(true);
				}
				break;
			case 1:
				if (PlayerPrefs.GetInt("TotalCoins", 0) >= 4500)
				{
					PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 4500);
					PlayerPrefs.SetInt("M4", 1);
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					// Ownership is stored, but the weapon still has to be equipped through
					// Equip_Secondary_Weapon.
					Equip_Weapon[WeaponNo].SetActive(true);

					Active_Weapon_Upgrades_Btn();
					Weapons_Upgrade_Status();
					Purchased();
				}
				else
				{
					Warning_PopUp.SetActive(true);
				}
				break;
			case 2:
				if (PlayerPrefs.GetInt("TotalCoins", 0) >= 18000)
				{
					PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 18000);
					PlayerPrefs.SetInt("AK", 1);
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Equip_Weapon[WeaponNo].SetActive(true);

					Active_Weapon_Upgrades_Btn();
					Weapons_Upgrade_Status();
					Purchased();
				}
				else
				{
					Warning_PopUp.SetActive(true);
				}
				break;
			case 3:
				if (PlayerPrefs.GetInt("TotalCoins", 0) >= 29575)
				{
					PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 29575);
					PlayerPrefs.SetInt("AKC", 1);
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Equip_Weapon[WeaponNo].SetActive(true);

					Active_Weapon_Upgrades_Btn();
					Weapons_Upgrade_Status();
					Purchased();
				}
				else
				{
					Warning_PopUp.SetActive(true);
				}
				break;
			case 4:
				if (PlayerPrefs.GetInt("TotalCoins", 0) >= 66000)
				{
					PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 66000);
					PlayerPrefs.SetInt("MG", 1);
					Weapons[WeaponNo].transform.FindChild("Buy").gameObject.SetActive(false);
					Equip_Weapon[WeaponNo].SetActive(true);

					Active_Weapon_Upgrades_Btn();
					Weapons_Upgrade_Status();
					Purchased();
				}
				else
				{
					Warning_PopUp.SetActive(true);
				}
				break;
		}

		Btn_Sound();
	}

	/// <summary>
	/// The stored "Secondary_Weapon" value equals WeaponNo, from 1 to 4. Slot 0 has no case, so the
	/// pistol cannot be chosen. The first equip during onboarding finishes the guide and unlocks
	/// the store. Only slot 1 also dismisses the second arrow.
	/// </summary>
	public void Equip_Secondary_Weapon()
	{
		switch (WeaponNo)
		{
			case 1:
				Weapon_Equpped[WeaponNo].SetActive(true);
				PlayerPrefs.SetInt("Secondary_Weapon", 1);

				if (PlayerPrefs.GetInt("FirstTime", 0) < 2)
				{
					PlayerPrefs.SetInt("FirstTime", PlayerPrefs.GetInt("FirstTime", 0) + 1);
					Active_Weapon_Upgrades_Btn();
					PlayOff_Btn.SetActive(false);

					if (PlayerPrefs.GetInt("FirstTimeBtns", 0) <= 1)
					{
						Arrow_Indicator2.SetActive(false);
						PlayerPrefs.SetInt("FirstTimeBtns", PlayerPrefs.GetInt("FirstTimeBtns", 0) + 1);
					}

					for (int i = 0; i <= 2; i++)
					{
						StoreInvenotry_Btns[i].SetActive(true);
					}
				}					
				break;
			case 2:
				Weapon_Equpped[WeaponNo].SetActive(true);
				PlayerPrefs.SetInt("Secondary_Weapon", 2);

				if (PlayerPrefs.GetInt("FirstTime", 0) < 2)
				{
					PlayerPrefs.SetInt("FirstTime", PlayerPrefs.GetInt("FirstTime", 0) + 1);
					Active_Weapon_Upgrades_Btn();
					PlayOff_Btn.SetActive(false);

					for (int i = 0; i <= 2; i++)
					{
						StoreInvenotry_Btns[i].SetActive(true);
					}
				}					
				break;
			case 3:
				Weapon_Equpped[WeaponNo].SetActive(true);
				PlayerPrefs.SetInt("Secondary_Weapon", 3);

				if (PlayerPrefs.GetInt("FirstTime", 0) < 2)
				{
					PlayerPrefs.SetInt("FirstTime", PlayerPrefs.GetInt("FirstTime", 0) + 1);
					Active_Weapon_Upgrades_Btn();
					PlayOff_Btn.SetActive(false);

					for (int i = 0; i <= 2; i++)
					{
						StoreInvenotry_Btns[i].SetActive(true);
					}
				}					
				break;
			case 4:
				Weapon_Equpped[WeaponNo].SetActive(true);
				PlayerPrefs.SetInt("Secondary_Weapon", 4);

				if (PlayerPrefs.GetInt("FirstTime", 0) < 2)
				{
					PlayerPrefs.SetInt("FirstTime", PlayerPrefs.GetInt("FirstTime", 0) + 1);
					Active_Weapon_Upgrades_Btn();
					PlayOff_Btn.SetActive(false);

					for (int i = 0; i <= 2; i++)
					{
						StoreInvenotry_Btns[i].SetActive(true);
					}
				}					
				break;
		}

		Btn_Sound();
	}

	/// <summary>
	/// Secondary_Weapon defaults to 0, which matches no slot from 1 to 4, so before any equip every
	/// owned secondary shows its Equip button.
	/// </summary>
	public void Close_OtherEquipped()
	{
		if (PlayerPrefs.GetInt("Secondary_Weapon", 0) == WeaponNo)
		{
			Weapon_Equpped[WeaponNo].SetActive(true);
		}
		else
		{
			Weapon_Equpped[WeaponNo].SetActive(false);
			Equip_Weapon[WeaponNo].SetActive(true);
		}
	}
	
	/// <summary>
	/// This must run whenever WeaponNo or a stored level changes. The four price fields are read by the
	/// upgrade handlers and by Weapons_Upgrade_Status.
	/// </summary>
	public void Assign_Upgrade_Prices()
	{
		switch(WeaponNo)
		{
            case 0:
                // The stored level is used directly as the table index, so levels 0 to 5 map to
                // the six entries of each table.
                WeaponsDamagePrice = P_U[PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo], 0)];
                WeaponsMagazinePrice = P_U[PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo], 0)];
                WeaponsReloadingPrice = P_U[PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo], 0)];
                WeaponsBulletsPrice = P_U[PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo], 0)];
                break;
            case 1:
                WeaponsDamagePrice = S_M4U[PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo], 0)];
                WeaponsMagazinePrice = S_M4U[PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo], 0)];
                WeaponsReloadingPrice = S_M4U[PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo], 0)];
                WeaponsBulletsPrice = S_M4U[PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo], 0)];
                break;
            case 2:
                WeaponsDamagePrice = S_AKU[PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo], 0)];
                WeaponsMagazinePrice = S_AKU[PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo], 0)];
                WeaponsReloadingPrice = S_AKU[PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo], 0)];
                WeaponsBulletsPrice = S_AKU[PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo], 0)];
                break;
            case 3:
                WeaponsDamagePrice = S_AKCU[PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo], 0)];
                WeaponsMagazinePrice = S_AKCU[PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo], 0)];
                WeaponsReloadingPrice = S_AKCU[PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo], 0)];
                WeaponsBulletsPrice = S_AKCU[PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo], 0)];
                break;
            case 4:
                WeaponsDamagePrice = S_M6U[PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo], 0)];
                WeaponsMagazinePrice = S_M6U[PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo], 0)];
                WeaponsReloadingPrice = S_M6U[PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo], 0)];
                WeaponsBulletsPrice = S_M6U[PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo], 0)];
                break;
        }
	}

	/// <summary>
	/// Compares coins with the cached price, so Assign_Upgrade_Prices must already have run for the
	/// current WeaponNo. At level 5 the cached price is 0, so the outer test passes for any
	/// non-negative balance. The inner check then stops any charge or level change.
	/// </summary>
	public void Weapon_Damage_Upgrade()
    {
		if (PlayerPrefs.GetInt("TotalCoins", 0) >= WeaponsDamagePrice)
		{
			if (PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo], 0) < 5)
			{
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - WeaponsDamagePrice);
                PlayerPrefs.SetInt(W_D_Upgrade[WeaponNo], PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo], 0) + 1);
            }		
			
			// The new level picks the next price first, so the bars and labels are redrawn from
			// current values.
			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();
			Purchased();
		}
        else
        {
			Warning_PopUp.SetActive(true);
		}

        Btn_Sound();
	}

	/// <summary>
	/// Same flow as Weapon_Damage_Upgrade, using the magazine key and price.
	/// </summary>
	public void Weapon_Magazine_Upgrade()
	{
		if (PlayerPrefs.GetInt("TotalCoins", 0) >= WeaponsMagazinePrice)
		{
			if (PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo], 0) < 5)
			{
				PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - WeaponsMagazinePrice);
				PlayerPrefs.SetInt(W_M_Upgrade[WeaponNo], PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo], 0) + 1);
			}

			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();
			Purchased();
		}
		else
		{
			Warning_PopUp.SetActive(true);
		}

		Btn_Sound();
	}

	/// <summary>
	/// Same flow as Weapon_Damage_Upgrade, using the reloading key and price.
	/// </summary>
	public void Weapon_Reloading_Upgrade()
	{
		if (PlayerPrefs.GetInt("TotalCoins", 0) >= WeaponsReloadingPrice)
		{
			if (PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo], 0) < 5)
			{
				PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - WeaponsReloadingPrice);
				PlayerPrefs.SetInt(W_R_Upgrade[WeaponNo], PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo], 0) + 1);
			}
			
			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();
			Purchased();
		}
		else
		{
			Warning_PopUp.SetActive(true);
		}

		Btn_Sound();
	}

	/// <summary>
	/// Same flow as Weapon_Damage_Upgrade, using the bullets key and price.
	/// </summary>
	public void Weapon_Bullets_Upgrade()
	{
		if (PlayerPrefs.GetInt("TotalCoins", 0) >= WeaponsBulletsPrice)
		{
			if (PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo], 0) < 5)
			{
				PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - WeaponsBulletsPrice);
				PlayerPrefs.SetInt(W_B_Upgrade[WeaponNo], PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo], 0) + 1);
			}

			Assign_Upgrade_Prices();
			Weapons_Upgrade_Status();
			Purchased();
		}
		else
		{
			Warning_PopUp.SetActive(true);
		}

		Btn_Sound();
	}

	// Functions for increasing up Upgrades of Weapons
	public void Weapons_Upgrade_Status()
    {
		// Bars are only switched on here, never off, so when WeaponNo changes they are cleared
		// first with CloseOthers_Upgrade_Status. The loop includes the stored level, so level 0
		// lights one bar and level 5 lights all six.
		for (int i = 0; i <= PlayerPrefs.GetInt(W_D_Upgrade[WeaponNo], 0); i++)
		{
			if (i >= 0)
			{
				BulletDamage[i].SetActive(true);
			}
		}

		for (int i = 0; i <= PlayerPrefs.GetInt(W_M_Upgrade[WeaponNo], 0); i++)
		{
			if (i >= 0)
			{
				MagazineCapacity[i].SetActive(true);
			}
		}

		for (int i = 0; i <= PlayerPrefs.GetInt(W_R_Upgrade[WeaponNo], 0); i++)
		{
			if (i >= 0)
			{
				ReloadingTime[i].SetActive(true);
			}
		}

		for (int i = 0; i <= PlayerPrefs.GetInt(W_B_Upgrade[WeaponNo], 0); i++)
		{
			if (i >= 0)
			{
				BulletClip[i].SetActive(true);
			}
		}

		// Upgrade Prices
		if (WeaponsReloadingPrice != 0)
		{
			U_Prices[0].text = WeaponsReloadingPrice.ToString();
		}
		else
		{
			U_Prices[0].gameObject.transform.parent.gameObject.SetActive(false);
		}

		if (WeaponsDamagePrice != 0)
        {
			U_Prices[1].text = WeaponsDamagePrice.ToString();
		}
		else
		{
			U_Prices[1].gameObject.transform.parent.gameObject.SetActive(false);
		}

		if (WeaponsMagazinePrice != 0)
		{
			U_Prices[2].text = WeaponsMagazinePrice.ToString();
		}
		else
		{
			U_Prices[2].gameObject.transform.parent.gameObject.SetActive(false);
		}

		if (WeaponsBulletsPrice != 0)
		{
			U_Prices[3].text = WeaponsBulletsPrice.ToString();
		}
		else
		{
			U_Prices[3].gameObject.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears indexes 0 to 5 in each of the four stat arrays, so each array needs six entries.
	/// </summary>
	public void CloseOthers_Upgrade_Status()
	{
		for (int i = 0; i <= 5; i++)
		{
			BulletDamage[i].SetActive(false);
		}

		for (int i = 0; i <= 5; i++)
		{
			MagazineCapacity[i].SetActive(false);
		}

		for (int i = 0; i <= 5; i++)
		{
			ReloadingTime[i].SetActive(false);
		}

		for (int i = 0; i <= 5; i++)
		{
			BulletClip[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Sells only while the stored Medkit is below 1. Packages 1, 2 and 3 set it to 25, 50 or 75
	/// for 850, 1600 or 3250 coins, replacing the value rather than adding to it. While it is set,
	/// the already-equipped popup appears instead. Any other package number only plays the sound.
	/// </summary>
	public void MedKit_Package(int MedKitNo)
    {
		if (PlayerPrefs.GetInt("Medkit", 0) < 1)
		{
			switch (MedKitNo)
			{
				case 1:
					if (PlayerPrefs.GetInt("TotalCoins", 0) >= 850)
					{
						PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 850);
						PlayerPrefs.SetInt("Medkit", 25);

						Equipped_Others[0].text = "120 + " + PlayerPrefs.GetInt("Medkit", 0).ToString();

						Purchased();
					}
					else
					{
						Warning_PopUp.SetActive(true);
					}
					break;
                case 2:
                    if (PlayerPrefs.GetInt("TotalCoins", 0) >= 1600)
                    {
                        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 1600);
                        PlayerPrefs.SetInt("Medkit", 50);

                        Equipped_Others[0].text = "120 + " + PlayerPrefs.GetInt("Medkit", 0).ToString();

                        Purchased();
                    }
                    else
                    {
                        Warning_PopUp.SetActive(true);
                    }
                    break;
                case 3:
                    if (PlayerPrefs.GetInt("TotalCoins", 0) >= 3250)
                    {
                        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 3250);
                        PlayerPrefs.SetInt("Medkit", 75);

                        Equipped_Others[0].text = "120 + " + PlayerPrefs.GetInt("Medkit", 0).ToString();

                        Purchased();
                    }
                    else
                    {
                        Warning_PopUp.SetActive(true);
                    }
                    break;
            }
		}
		else
		{
			AlreadyEquip_PopUp.SetActive(true);
		}

        Btn_Sound();
	}
	
	/// <summary>
	/// Follows the same rule as medkits: a package is sold only while Armor is below 1. Packages
	/// cost 500, 1250 or 5000 coins for 25, 50 or 75 percent.
	/// </summary>
	public void Armour_Package(int ArmourNo)
    {
		if (PlayerPrefs.GetInt("Armor", 0) < 1)
		{
			switch (ArmourNo)
			{
				case 1:
					if (PlayerPrefs.GetInt("TotalCoins", 0) >= 500)
					{
						PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 500);
						PlayerPrefs.SetInt("Armor", 25);

						Equipped_Others[1].text = PlayerPrefs.GetInt("Armor", 0).ToString() + "%";

						Purchased();
					}
					else
					{
						Warning_PopUp.SetActive(true);
					}
					break;
				case 2:
					if (PlayerPrefs.GetInt("TotalCoins", 0) >= 1250)
					{
						PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 1250);
						PlayerPrefs.SetInt("Armor", 50);

						Equipped_Others[1].text = PlayerPrefs.GetInt("Armor", 0).ToString() + "%";

						Purchased();
					}
					else
					{
						Warning_PopUp.SetActive(true);
					}
					break;
                case 3:
                    if (PlayerPrefs.GetInt("TotalCoins", 0) >= 5000)
                    {
                        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 5000);
                        PlayerPrefs.SetInt("Armor", 75);

                        Equipped_Others[1].text = PlayerPrefs.GetInt("Armor", 0).ToString() + "%";

                        Purchased();
                    }
                    else
                    {
                        Warning_PopUp.SetActive(true);
                    }
                    break;
            }
		}
        else
        {
			AlreadyEquip_PopUp.SetActive(true);
		}

		Btn_Sound();
	}
	
	/// <summary>
	/// There is no ownership check here: 2, 4 or 6 grenades are added for 3200, 5500 or 9800 coins,
	/// so purchases stack. For example, package 1 then package 2 stores 6.
	/// </summary>
	public void Grenade_Package(int GrenadeNo)
    {
		switch (GrenadeNo)
		{
			case 1:
				if (PlayerPrefs.GetInt("TotalCoins", 0) >= 3200)
				{
					PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 3200);
					PlayerPrefs.SetInt("Grenades", PlayerPrefs.GetInt("Grenades", 0) + 2);

					Equipped_Others[2].text = "+ " + PlayerPrefs.GetInt("Grenades", 0).ToString();

					Purchased();
				}
				else
				{
					Warning_PopUp.SetActive(true);
				}
				break;
			case 2:
				if (PlayerPrefs.GetInt("TotalCoins", 0) >= 5500)
				{
					PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 5500);
					PlayerPrefs.SetInt("Grenades", PlayerPrefs.GetInt("Grenades", 0) + 4);

					Equipped_Others[2].text = "+ " + PlayerPrefs.GetInt("Grenades", 0).ToString();

					Purchased();
				}
				else
				{
					Warning_PopUp.SetActive(true);
				}
				break;
            case 3:
                if (PlayerPrefs.GetInt("TotalCoins", 0) >= 9800)
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) - 9800);
                    PlayerPrefs.SetInt("Grenades", PlayerPrefs.GetInt("Grenades", 0) + 6);

                    Equipped_Others[2].text = "+ " + PlayerPrefs.GetInt("Grenades", 0).ToString();

                    Purchased();
                }
                else
                {
                    Warning_PopUp.SetActive(true);
                }
                break;
        }

        Btn_Sound();
	}

	/// <summary>
	/// Callers call this after deducting coins, so the coin label shows the new balance beside the
	/// popup.
	/// </summary>
	void Purchased()
    {
		Purchased_PopUp.SetActive(true);
        Equipped_Others[3].text = PlayerPrefs.GetInt("TotalCoins", 0).ToString();
	}
}
