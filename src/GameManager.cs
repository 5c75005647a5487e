using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// One per level scene. Holds each level's data and moves the Goal bar: "D" by the distance the
/// player has walked, "S" by the seconds played, "KC" down by one for each kill. A full bar, or an
/// empty one in "KC", finishes the level.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager Instance;

	public int Level_No;

	public string[] Levelmode;
	public int[] TargetDistance;
	public int[] TotalEnemies;
	public int[] Reward;
	public float L_Time;

	public Texture[] Head;
	public Texture[] Body;

	public GameObject[] DeadBody_Weapons;

	int Score;
	float Played_Time;
	Vector3 StartPosition;

	void Awake () {
		if (Instance == null)
		{
			Instance = this;
		}
		Level_No = PlayerPrefs.GetInt("LevelNo", 0);
	}

	void Start () {
		StartPosition = Player_Controller.Instance.transform.position;
	}

	void Update () {
		UI_Manager UI = UI_Manager.Instance;
		if (UI.GameOver_Check || UI.LevelFinshed_Check)
		{
			return;
		}

		switch (Levelmode[Level_No])
		{
			case "D":
				UI.Goal.value = Player_Controller.Instance.transform.position.x - StartPosition.x;
				if (UI.Goal.value >= UI.Goal.maxValue)
				{
					Level_Finished();
				}
				break;
			case "S":
				Played_Time += Time.deltaTime;
				UI.Goal.value = Played_Time;
				if (UI.Goal.value >= UI.Goal.maxValue)
				{
					Level_Finished();
				}
				break;
			case "KC":
				if (UI.Goal.value <= 0)
				{
					Level_Finished();
				}
				break;
		}
	}

	public void Proceed()
	{
		if (Levelmode[Level_No] == "KC")
		{
			UI_Manager.Instance.Goal.value -= 1;
		}
	}

	public void EnemyKilled_Score(int EnemyType)
	{
		Score += (EnemyType + 1) * 10;
	}

	void Level_Finished()
	{
		UI_Manager.Instance.LevelFinshed_Check = true;
		UI_Manager.Instance.LevelFinished(Score, Score / 10);
	}

	public void Call_Admob_HideBanner()
	{
		GoogleMobileAdsImplement.Instance.HideBanner();
	}

	public void Call_Admob_Banner()
	{
		GoogleMobileAdsImplement.Instance.ShowBanner();
	}

	public void Call_Admob_Int()
	{
		GoogleMobileAdsImplement.Instance.ShowInterstitial();
	}

	public void Call_Unity_Int()
	{
		Advertisement.Show();
	}
}
