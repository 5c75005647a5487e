using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's canvas: the mode and level choice, which open the store, and the mission text of each
/// level that the level's HUD shows. A level is open in a mode once the levels before it are
/// finished ("UnlockedLevels" + mode, kept by UI_Manager.LevelFinished).
/// </summary>
public class MainMenu : MonoBehaviour {

	public static MainMenu Instance;

	public string[] Descriptions;
	public Image LoadingBar;
	public GameObject LevelSelection;
	public GameObject Shop;
	public AudioClip Btn_Click;

	/// <summary>
	/// Set while the store was opened from the level choice.
	/// </summary>
	public bool LS_Check;

	void Awake () {
		if (Instance == null)
		{
			Instance = this;
		}
	}

	public void Mode_Btn(int Mode)
	{
		PlayerPrefs.SetInt("LevelMode", Mode);
		LevelSelection.SetActive(true);
		Btn_Sound();
	}

	public void Level_Btn(int Level)
	{
		if (Level <= PlayerPrefs.GetInt("UnlockedLevels" + PlayerPrefs.GetInt("LevelMode", 0), 0))
		{
			PlayerPrefs.SetInt("LevelNo", Level);
			LevelSelection.SetActive(false);
			Shop.SetActive(true);
			LS_Check = true;
		}
		Btn_Sound();
	}

	public void Btn_Sound()
	{
		gameObject.GetComponent<AudioSource>().PlayOneShot(Btn_Click);
	}
}
