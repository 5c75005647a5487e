/*
 * Checks the main menu through the Play base helpers: mode and level choice, a shop that stays
 * locked until the pistol is bought and a secondary weapon equipped, upgrade prices and purchases,
 * packages, tab paging and the loading bar into a level. Load starts a small HTTP server on a free
 * loopback port, points WWW_BASE at it, restarts the engine and game, and returns the console
 * lines logged by the menu's XML loaders. Console.Out is swapped for a StringWriter wherever log
 * text is checked, and it is always put back afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Only valid while MainMenu.Instance exists, meaning before a level loads.
    /// </summary>
    static shop Shop => MainMenu.Instance.Shop.GetComponent<shop>();

    /// <summary>
    /// Coins and the FirstTime stage are saved before the shop opens, so it reads them; stage 2 or
    /// above also marks the pistol as bought, matching a finished first purchase. Mode 1 level 0 is
    /// used because it is open without any unlock.
    /// </summary>
    static void OpenStore(int coins, int firstTime = 0)
    {
        PlayerPrefs.SetInt("TotalCoins", coins);
        PlayerPrefs.SetInt("FirstTime", firstTime);
        if (firstTime >= 2) PlayerPrefs.SetInt("Pistol", 1);
        Press("Canvas Mode_Btn 1");
        Press("Canvas Level_Btn 0");
    }

    [Fact]
    public void Level_choice_saves_the_mode_and_an_unlocked_level_only()
    {
        // The mode is saved as soon as it is pressed, but a locked level is ignored and the shop
        // stays closed until UnlockedLevels2 allows level 1.
        Press("Canvas Mode_Btn 2");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelMode"));
        Press("Canvas Level_Btn 1");
        Assert.False(MainMenu.Instance.Shop.activeSelf);
        Assert.False(MainMenu.Instance.LS_Check);
        PlayerPrefs.SetInt("UnlockedLevels2", 1);
        Press("Canvas Level_Btn 1");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
        Assert.True(MainMenu.Instance.Shop.activeSelf);
        Assert.False(MainMenu.Instance.LevelSelection.activeSelf);
        Assert.True(MainMenu.Instance.LS_Check);
    }

    [Fact]
    public void Store_stays_locked_until_the_pistol_is_bought_and_a_secondary_equipped()
    {
        OpenStore(6000);
        Assert.True(Shop.FirstTimeWarning.activeSelf);
        Assert.False(Shop.StoreInvenotry_Btns[0].activeSelf);
        Assert.False(Shop.LR_Btns[0].activeSelf);
        Assert.False(Shop.PriceBtn[0].activeSelf);

        // With 6000 coins the pistol costs 1500, leaving 4500 and moving FirstTime to stage 1;
        // upgrade prices stay hidden until stage 2.
        Press("shop Buy_Weapon");
        Assert.Equal(4500, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("4500", Shop.Equipped_Others[3].text);
        Assert.True(Shop.LR_Btns[0].activeSelf);
        Assert.False(Shop.Weapons[0].transform.Find("Buy").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
        Assert.False(Shop.PriceBtn[0].activeSelf);

        Game.Start();   // started again before a secondary is equipped: the pistol stays bought
        OpenStore(4500, 1);
        Assert.False(Shop.Weapons[0].transform.Find("Buy").gameObject.activeSelf);
        Assert.True(Shop.Weapon_Equpped[0].activeSelf);

        Press("shop Right_Btn");
        // The second weapon costs all 4500; equipping it saves Secondary_Weapon 1 and moves
        // FirstTime to 2, which opens the inventory and prices.
        Press("shop Buy_Weapon");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(Shop.Equip_Weapon[1].activeSelf);
        Press("shop Equip_Secondary_Weapon");
        Assert.Equal(1, PlayerPrefs.GetInt("Secondary_Weapon"));
        Assert.Equal(2, PlayerPrefs.GetInt("FirstTime"));
        Assert.True(Shop.StoreInvenotry_Btns[0].activeSelf);
        Assert.True(Shop.PriceBtn[0].activeSelf);
        Assert.False(Shop.PlayOff_Btn.activeSelf);

        Press("shop Right_Btn");
        // With no coins left, the next weapon brings up the warning, and neither coins nor
        // ownership change.
        Press("shop Buy_Weapon");
        Assert.True(Shop.Warning_PopUp.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("AK"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Theory]
    [InlineData(0, "P", 0, "180")]
    [InlineData(1, "M4A1", 2, "1220")]
    [InlineData(2, "AK47", 4, "3200")]
    [InlineData(3, "AK5C", 1, "1900")]
    [InlineData(4, "M60E4", 3, "3600")]
    public void Upgrade_prices_follow_each_weapons_level(int weapon, string key, int level, string price)
    {
        // Damage level 0 to 4 both prices the next step and fills the damage bar through that
        // level and no further.
        PlayerPrefs.SetInt(key + "_D", level);
        OpenStore(0, 2);
        for (int i = 0; i < weapon; i++) Press("shop Right_Btn");
        Assert.Equal(price, Shop.U_Prices[1].text);
        Assert.True(Shop.BulletDamage[level].activeSelf);
        Assert.False(Shop.BulletDamage[level + 1].activeSelf);
    }

    [Fact]
    public void Upgrades_spend_coins_fill_the_bars_and_hide_a_maxed_price()
    {
        PlayerPrefs.SetInt("P_M", 4);
        OpenStore(2000, 2);
        Assert.Equal("180", Shop.U_Prices[1].text);
        // The first damage step costs 180, leaving 1820, and the next is priced 360.
        Press("shop Weapon_Damage_Upgrade");
        Assert.Equal(1, PlayerPrefs.GetInt("P_D"));
        Assert.Equal(1820, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(Shop.BulletDamage[1].activeSelf);
        Assert.Equal("360", Shop.U_Prices[1].text);

        // Magazine tier 4 to 5 costs 1200 (1820 - 620). Tier 5 is the top, so its price button
        // hides and further presses spend nothing.
        Press("shop Weapon_Magazine_Upgrade");
        Assert.Equal(5, PlayerPrefs.GetInt("P_M"));
        Assert.Equal(620, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(Shop.MagazineCapacity[5].activeSelf);
        Assert.False(Shop.PriceBtn[2].activeSelf);
        Press("shop Weapon_Magazine_Upgrade");
        Assert.Equal(5, PlayerPrefs.GetInt("P_M"));
        Assert.Equal(620, PlayerPrefs.GetInt("TotalCoins"));

        // Reload and bullet steps cost 360 together (620 - 260), so the 360 damage step is refused
        // with the warning.
        Press("shop Weapon_Reloading_Upgrade");
        Press("shop Weapon_Bullets_Upgrade");
        Press("shop Weapon_Damage_Upgrade");
        Assert.True(Shop.Warning_PopUp.activeSelf);
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("P_R"), PlayerPrefs.GetInt("P_B"), PlayerPrefs.GetInt("P_D")));
        Assert.Equal(260, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void Medkit_and_armour_are_bought_once_and_grenades_stack()
    {
        OpenStore(14000, 2);
        // Medkit and armour can each be bought only once; a second package shows the
        // already-equipped popup and keeps the first one's value.
        Press("shop MedKit_Package 2");
        Assert.Equal("120 + 50", Shop.Equipped_Others[0].text);
        Press("shop MedKit_Package 1");
        Assert.True(Shop.AlreadyEquip_PopUp.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("Medkit"));
        Press("shop Warning_Back_Btn");
        Press("shop Armour_Package 3");
        Assert.Equal("75%", Shop.Equipped_Others[1].text);
        Press("shop Armour_Package 1");
        Assert.True(Shop.AlreadyEquip_PopUp.activeSelf);
        // Medkit and armour packages together cost 6600 of the 14000.
        Assert.Equal(7400, PlayerPrefs.GetInt("TotalCoins"));
        // Grenade packages add 2 each and cost 3200 (7400 - 1000 for two), so the third is
        // refused.
        Press("shop Grenade_Package 1");
        Press("shop Grenade_Package 1");
        Assert.Equal("+ 4", Shop.Equipped_Others[2].text);
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalCoins"));
        Press("shop Grenade_Package 1");
        Assert.True(Shop.Warning_PopUp.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("Grenades"));
    }

    [Fact]
    public void Store_pages_back_and_play_through_the_loading_bar()
    {
        OpenStore(0, 2);
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        // Output is restored in finally so that a throwing press cannot leave the console
        // captured.
        try { Press("shop Coins_Btn"); }
        finally { Console.SetOut(console); }
        Assert.Contains("Analytics: Shop / Coins / Viewing", log.ToString());
        Assert.True(Shop.OtherObjects[0].activeSelf && Shop.Active_Btns[0].activeSelf);
        // Opening another tab hides the previous tab's objects and its active-button highlight.
        Press("shop Armours_Btn");
        Assert.True(Shop.OtherObjects[3].activeSelf);
        Assert.False(Shop.OtherObjects[0].activeSelf || Shop.Active_Btns[0].activeSelf);

        Press("shop ShopBack_Btn");
        Assert.True(MainMenu.Instance.LevelSelection.activeSelf);
        Assert.False(MainMenu.Instance.Shop.activeSelf || MainMenu.Instance.LS_Check);

        // The level must be chosen again after going back, because going back clears LS_Check.
        Press("Canvas Level_Btn 0");
        var bar = MainMenu.Instance.LoadingBar;
        Press("shop ShopPlay_Btn");
        Assert.True(Shop.LoadingScreen.activeSelf);
        // The bar is half full after 0.04 s while the level has not loaded yet; by 0.08 s the menu
        // is gone and the level is up.
        Wait(0.04f);
        Assert.Equal(0.5f, bar.fillAmount);
        Assert.True(UI_Manager.Instance == null);
        Wait(0.04f);
        Assert.True(MainMenu.Instance == null && UI_Manager.Instance != null);
    }

    [Fact]
    public void Xml_loaders_log_the_served_files_and_nothing_for_a_missing_one()
    {
        string gamePlay = "Level\nEnemy\nReward\n", progression = "Level1\nMode\nD\n";
        // The two files download independently, so their logs are accepted in either order; when
        // nothing is served, every path gets a 404 and nothing is logged.
        Assert.Contains(Load(new[] { "/XMLDATA.xml", "/LevelProgression.xml" }, 6), new[] { gamePlay + progression, progression + gamePlay });
        Assert.Equal("", Load(new string[0], 0));
    }

    // Serves the named files on 127.0.0.1 (every other path is missing) and returns what the
    // menu's loaders log once both have been answered.
    static string Load(string[] served, int lines)
    {
        // A free port is found by binding port 0 and then releasing it, so the HttpListener can
        // use a concrete port in its prefix.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        int answered = 0;
        // Answers requests until listener.Stop makes GetContext throw HttpListenerException, which
        // ends the thread.
        var server = new Thread(() =>
        {
            try
            {
                while (true)
                {
                    var c = listener.GetContext();
                    var body = c.Request.Url.AbsolutePath == "/XMLDATA.xml" ? "<GamePlay><Level><Enemy/><Reward/></Level></GamePlay>"
                        : "<Levels><Level1><Mode>D</Mode></Level1></Levels>";
                    // Each path gets its body only if it is in served; any other path gets 404
                    // with an empty body.
                    c.Response.StatusCode = served.Contains(c.Request.Url.AbsolutePath) ? 200 : 404;
                    if (c.Response.StatusCode == 200) c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
                    c.Response.Close();
                    Interlocked.Increment(ref answered);
                }
            }
            catch (HttpListenerException) { }
        });
        server.Start();
        // Set before the engine and game are restarted, so it is in place when the menu's loaders
        // start.
        Environment.SetEnvironmentVariable("WWW_BASE", "http://127.0.0.1:" + port);
        // A fixed "\n" newline makes the line counting below work the same on every platform.
        var log = new StringWriter { NewLine = "\n" };
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            Engine.Reset();
            Game.Start();
            // Runs up to 500 frames until both requests are answered and the expected number of
            // lines is logged; Thread.Sleep gives the server and downloads real time between
            // frames.
            for (int i = 0; i < 500 && (answered < 2 || Logged(log).Count(c => c == '\n') < lines); i++) { Wait(0.02f); Thread.Sleep(10); }
            // Twenty more frames give any extra lines time to show, so the caller's exact
            // comparison would catch them.
            for (int i = 0; i < 20; i++) { Wait(0.02f); Thread.Sleep(10); }
        }
        finally
        {
            Console.SetOut(console);
            listener.Stop();
        }
        return Logged(log);
    }

    /// <summary>
    /// Drops empty lines and "Ad failed" lines, then ends each remaining line with "\n", so only
    /// the loaders' output is compared.
    /// </summary>
    static string Logged(StringWriter log) =>
        string.Join("", log.ToString().Split('\n').Where(l => l != "" && !l.StartsWith("Ad failed")).Select(l => l + "\n"));
}
