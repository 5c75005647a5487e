using UnityEngine;

/// <summary>
/// Kept across scenes; a second one, made when the menu loads again, removes itself. No analytics
/// service is reachable here, so LogEvents writes each event to the log.
/// </summary>
public class AnalyticsManager : MonoBehaviour {

	public static AnalyticsManager Instance;

	void Awake () {
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void LogEvents(string Category, string Action, string Label)
	{
		Debug.Log("Analytics: " + Category + " / " + Action + " / " + Label);
	}
}
