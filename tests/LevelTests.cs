using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    static Player_Controller P => Player_Controller.Instance;
    static UI_Manager UI => UI_Manager.Instance;

    [Theory]
    [InlineData(0, 20, 0, "Walk 20 metres through the enemy lines")]
    [InlineData(1, 30, 0, "Stay alive for 30 seconds")]
    [InlineData(2, 5, 5, "Kill all 5 enemies")]
    public void Level_start_fills_the_HUD_from_saved_values(int level, float goalMax, float goalValue, string mission)
    {
        PlayerPrefs.SetInt("P_M", 2);
        PlayerPrefs.SetInt("P_B", 1);
        PlayerPrefs.SetInt("Medkit", 25);
        PlayerPrefs.SetInt("Armor", 50);
        Level(1, level);
        Assert.Equal("12/20", UI.B_RB.text);
        Assert.Equal("145%", UI.Health_Text.text);
        Assert.Equal("72%", UI.Armor_Text.text);
        Assert.True(UI.Goal_Image[level].activeSelf);
        Assert.Equal(goalMax, UI.Goal.maxValue);
        Assert.Equal(goalValue, UI.Goal.value, 0.5);
        Assert.Equal(mission, UI.MissionDescription.text);
        Wait(5);
        Assert.False(UI.MissionDescription.gameObject.activeSelf);
    }
}
