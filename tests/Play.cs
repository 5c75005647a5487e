// Each test starts the game as the program does: an empty engine, no saved values, the menu loaded.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Environment.SetEnvironmentVariable("WWW_BASE", "http://127.0.0.1:9");
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Game.Start();
    }

    protected static Player_Controller P => Player_Controller.Instance;
    protected static UI_Manager UI => UI_Manager.Instance;

    protected static void Press(string line) => Game.Line(line);
    protected static void Wait(float seconds) => Game.Wait(seconds);

    // The level is reached from the menu: a mode, a level (saved as unlocked), then Play in the store.
    protected static void Level(int mode, int level)
    {
        if (PlayerPrefs.GetInt("UnlockedLevels" + mode) < level) PlayerPrefs.SetInt("UnlockedLevels" + mode, level);
        Press("Canvas Mode_Btn " + mode);
        Press("Canvas Level_Btn " + level);
        Press("shop ShopPlay_Btn");
        Wait(0.2f);
    }

    // Pistol shots, one press each.
    protected static void Shoot(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Press("Player ButtonFire_Pressed");
            Wait(0.3f);
            Press("Player ButtonFire_Released");
        }
    }
}
