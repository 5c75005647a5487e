/*
 * Checks what happens when a level ends, driving the game through the Play base's Level, Press and
 * Wait helpers and reading saved values from PlayerPrefs. Death brings up the game-over screen,
 * and time later stops. Finishing a level in each mode pays coins, unlocks the next level, adds to
 * the high score and saves stars that depend on the health left. The pause menu's resume, home and
 * restart buttons are also covered.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests : Play
{

    [Fact]
    public void Game_over_screen_follows_death_and_then_time_stops()
    {
        Level(1, 1);
        // A 200-damage hit takes health from 120 to -80, yet the soldier stays up; only the second
        // hit swaps in the dead body and hides the in-game HUD.
        Press("Player PlayerHit 200");
        Assert.Equal(-80, P.Player_Health);   // with no armour the first hit reaches health
        Assert.Equal(0, PlayerPrefs.GetInt("Armor"));
        Assert.True(P.Soldier.activeSelf);
        Press("Player PlayerHit 200");
        Assert.False(P.Soldier.activeSelf);
        Assert.True(P.DeadBody.activeSelf);
        Assert.False(UI.InGameGUI.activeSelf);
        // Console output is captured only across the wait, then restored before the asserts, so
        // that errors logged by enemies still running after the death can be searched for.
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        Wait(3.4f);
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", log.ToString());   // the enemies stop once the body they aim at is gone
        // The game-over screen appears between 3.4 and 3.6 seconds after death, and time stops
        // between 5.9 s (3.6 + 2.3) and 6.1 s.
        Assert.False(UI.GameOver_GUI.activeSelf);
        Wait(0.2f);
        Assert.True(UI.GameOver_GUI.activeSelf);
        Wait(2.3f);
        Assert.Equal(1f, Time.timeScale);
        Wait(0.2f);
        Assert.Equal(0f, Time.timeScale);
    }

    // Finishes the level the way its mode asks: 20 metres walked, 30 seconds lived, or every enemy killed.
    static void Finish(int level)
    {
        // Mode 0 holds the walk-right button until the 20 metres are covered, and mode 1 only
        // needs time to pass.
        if (level == 0) Press("Player ButtonRight_Pressed");
        // Each of the five enemies takes two 1000-damage hits, because a hit that only drains life
        // to zero does not kill and the next one does.
        if (level == 2)
            for (int type = 0; type <= 4; type++)
                for (int hit = 0; hit < 2; hit++) Press("Enemy" + type + " Enemy_Hit 1000");
        // Polls in 0.02 s steps for at most 2000 frames, which is 40 seconds of game time and more
        // than the 30 s survival mode needs, stopping as soon as the flag is set.
        for (int i = 0; i < 2000 && !UI.LevelFinshed_Check; i++) Wait(0.02f);
        Assert.True(UI.LevelFinshed_Check);
    }

    [Theory]
    [InlineData(1, 0, 0, 0, "100")]    // first finish: the full reward
    [InlineData(2, 1, 1, 0, "150")]
    [InlineData(3, 2, 2, 150, "215")]  // score 150 pays 15 coins
    [InlineData(1, 2, 3, 150, "65")]   // a replay pays a quarter: 15 + 200 / 4
    public void Level_complete_unlocks_the_next_level_and_pays_the_reward(int mode, int level, int unlocked, int score, string coins)
    {
        // All saved values are written before Level so that the level start reads them; the high
        // score of 1000 shows whether the new score is added or overwrites it.
        PlayerPrefs.SetInt("UnlockedLevels" + mode, unlocked);
        PlayerPrefs.SetInt("HighScore_Mode" + mode, 1000);
        PlayerPrefs.SetInt("Medkit", 75);
        PlayerPrefs.SetInt("Armor", 75);
        Level(mode, level);
        Finish(level);
        Assert.True(UI.GameCompete_GUI.activeSelf);
        Assert.Equal("" + score, UI.Scores_Text.text);
        Assert.Equal(coins, UI.CoinsEarned_Text.text);
        Assert.Equal(int.Parse(coins), PlayerPrefs.GetInt("TotalCoins"));
        // The unlock count never goes down: unlocked 0 at level 0 gives 1, while unlocked 3 at
        // level 2 stays 3.
        Assert.Equal(System.Math.Max(unlocked, level + 1), PlayerPrefs.GetInt("UnlockedLevels" + mode));
        // The level score is added to the saved high score, for example 1000 + 150 = 1150.
        Assert.Equal(1000 + score, PlayerPrefs.GetInt("HighScore_Mode" + mode));
        // Stars are saved under the mode number, "Level" and the level number, so mode 3 level 2
        // uses "3Level2".
        Assert.Equal(3, PlayerPrefs.GetInt(mode + "Level" + level));
        Assert.Equal(1, PlayerPrefs.GetInt("GamePlayed"));
        // Time keeps running for a little while after the complete screen appears, and is stopped
        // within 2.6 s.
        Wait(2.6f);
        Assert.Equal(0f, Time.timeScale);
    }

    [Theory]
    [InlineData(100, 0)]
    [InlineData(95, 1)]
    [InlineData(90, 1)]
    [InlineData(89, 2)]
    [InlineData(70, 2)]
    [InlineData(69, 3)]
    public void Stars_follow_the_health_left(int damage, int stars)
    {
        // The rows bracket the star thresholds: 90 and 89 damage give 1 and 2 stars, and 70 and 69
        // give 2 and 3, so each boundary lies between those pairs.
        Level(1, 1);
        Press("Player PlayerHit " + damage);
        Finish(1);
        Assert.Equal(stars, UI.Score_Stars.Count(s => s.activeSelf));
        Assert.Equal(stars, PlayerPrefs.GetInt("1Level1"));
    }

    [Fact]
    public void Pause_resume_home_and_restart()
    {
        Level(1, 1);
        Press("Canvas Pause_Btn");
        Assert.True(UI.Pause_GUI.activeSelf);
        Assert.False(UI.InGameGUI.activeSelf);
        // Pausing stops time only after a delay: it is still 1 after 2.4 s and 0 by 2.6 s.
        Wait(2.4f);
        Assert.Equal(1f, Time.timeScale);
        Wait(0.2f);
        Assert.Equal(0f, Time.timeScale);
        Press("Canvas Resume_Btn");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(UI.InGameGUI.activeSelf);
        Assert.False(UI.Pause_GUI.activeSelf);
        // Resuming before that delay runs out must cancel the pending stop, or time would read 0
        // two seconds later.
        Press("Canvas Pause_Btn");
        Wait(1);
        Press("Canvas Resume_Btn");
        Wait(2);
        Assert.Equal(1f, Time.timeScale);

        // Analytics and ads singletons are held across Home to show that the same instances
        // survive the scene change and that the menu does not create a second "Analytics" object.
        var analytics = AnalyticsManager.Instance;
        var ads = GoogleMobileAdsImplement.Instance;
        var ui = UI;
        Press("Canvas Home_Btn");
        Assert.True(UI_Manager.Instance == null);
        Assert.True(MainMenu.Instance != null && MainMenu.Instance.LevelSelection.activeSelf);
        Assert.Same(analytics, AnalyticsManager.Instance);
        Assert.Same(ads, GoogleMobileAdsImplement.Instance);
        Assert.Single(Engine.Objects, g => g.name == "Analytics");

        // Restart must build a fresh level with new instances, and the pistol's count goes back to
        // "6/15".
        Level(1, 1);
        Assert.True(UI != null && UI != ui);
        var player = P;
        Press("Canvas Restart_Btn");
        Wait(0.1f);
        Assert.True(UI_Manager.Instance != null && P != null && P != player);
        Assert.Equal("6/15", UI.B_RB.text);
    }
}
