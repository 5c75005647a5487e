/*
 * Checks the level start HUD and the player's controls through the Play base helpers: Level loads
 * a level, Press sends named button events, and Wait and Shoot advance the game. The HUD is filled
 * from saved upgrade, medkit and armour values and shows each mode's goal and mission text. The
 * player tests walk between lanes and forward, fire and reload each weapon, kick, throw grenades
 * and read the weapon figures that upgrade tiers give. Most figures are set through PlayerPrefs
 * before Level, because the level reads them only when it starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{

    [Theory]
    [InlineData(0, 20, 0, "Walk 20 metres through the enemy lines")]
    [InlineData(1, 30, 0, "Stay alive for 30 seconds")]
    [InlineData(2, 5, 5, "Kill all 5 enemies")]
    public void Level_start_fills_the_HUD_from_saved_values(int level, float goalMax, float goalValue, string mission)
    {
        // Magazine tier 2 and bullet tier 1 make the pistol show "12/20", a medkit of 25 shows
        // health as 145%, and armour 50 shows 72%.
        PlayerPrefs.SetInt("P_M", 2);
        PlayerPrefs.SetInt("P_B", 1);
        PlayerPrefs.SetInt("Medkit", 25);
        PlayerPrefs.SetInt("Armor", 50);
        Level(1, level);
        Assert.Equal("12/20", UI.B_RB.text);
        Assert.Equal("145%", UI.Health_Text.text);
        Assert.Equal("72%", UI.Armor_Text.text);
        // Goal_Image is indexed by level number, so only the current mode's icon is expected.
        Assert.True(UI.Goal_Image[level].activeSelf);
        // The goal counts up from 0 toward 20 metres or 30 seconds, but the kill mode starts at
        // its 5 enemies; the 0.5 tolerance allows for time or distance passing during the load.
        Assert.Equal(goalMax, UI.Goal.maxValue);
        Assert.Equal(goalValue, UI.Goal.value, 0.5);
        Assert.Equal(mission, UI.MissionDescription.text);
        // The mission text hides itself within five seconds.
        Wait(5);
        Assert.False(UI.MissionDescription.gameObject.activeSelf);
    }
}

public class PlayerTests : Play
{
    /// <summary>
    /// Returns the asked name or "other", so a failed assert shows whether the animator was in the
    /// expected state.
    /// </summary>
    static string State(string name) => P.Soldier_Anim.GetCurrentAnimatorStateInfo(0).IsName(name) ? name : "other";
    /// <summary>
    /// Player and enemy bullets share the name "Bullet" and are told apart by tag.
    /// </summary>
    static GameObject[] Bullets(string tag) => Engine.Objects.Where(g => g.name == "Bullet" && g.tag == tag).ToArray();


    [Fact]
    public void Walking_and_lanes()
    {
        PlayerPrefs.SetInt("Secondary_Weapon", 1);
        PlayerPrefs.SetInt("Medkit", 75);
        PlayerPrefs.SetInt("Armor", 75);
        Level(1, 1);
        // Lane moves end on whole steps: holding Up for 1.5 s stops at z = 2, and Down brings the
        // player back to 0.
        Press("Player ButtonUp_Pressed");
        Wait(1.5f);
        Assert.Equal(new Vector3(0, 0, 2), P.transform.position);
        Press("Player ButtonUp_Released");
        Press("Player ButtonDown_Pressed");
        Wait(1.5f);
        Assert.Equal(Vector3.zero, P.transform.position);
        Press("Player ButtonDown_Released");

        // While fire is held with the secondary weapon, Up is ignored; once fire is released, the
        // held Up moves the player within 0.2 s.
        Press("Player ButtonWepaonChange_Pressed");
        Press("Player ButtonFire_Pressed");
        Press("Player ButtonUp_Pressed");
        Wait(0.5f);
        Assert.Equal(Vector3.zero, P.transform.position);
        Press("Player ButtonFire_Released");
        Wait(0.2f);
        Assert.True(P.transform.position.z > 0);
        Press("Player ButtonUp_Released");

        Press("Player ButtonRight_Pressed");
        Wait(1);
        Assert.Equal("WalkFWD[Rifle]", State("WalkFWD[Rifle]"));
        // After one second of walking, x lies between 3.5 and 4 at a speed of about 4.
        Assert.InRange(P.transform.position.x, 3.5f, 4f);
        Wait(16);
        // Seventeen seconds at that speed would pass 68, yet x settles at 60, so the walk is
        // stopped there.
        Assert.Equal(60, P.transform.position.x, 0.1);
        Press("Player ButtonRight_Released");
        Assert.Equal("other", State("WalkFWD[Rifle]"));
    }

    [Fact]
    public void Pistol_fires_once_a_press_and_reloads_when_empty()
    {
        PlayerPrefs.SetInt("P_D", 2);
        Level(1, 1);
        // Holding fire for 1.3 s fires only one pistol bullet, taking the magazine from 6 to 5.
        Press("Player ButtonFire_Pressed");
        Wait(0.3f);
        var fired = Bullets("PlayerBullet");
        Assert.Single(fired);
        Assert.Equal(25, fired[0].GetComponent<Bullet>().BulletDamage);
        Wait(1);
        Assert.Equal("5/15", UI.B_RB.text);
        Press("Player ButtonFire_Released");
        // Five more shots empty the magazine without starting a reload; only the next shot at an
        // empty magazine does that.
        Shoot(5);
        Assert.Equal("0/15", UI.B_RB.text);
        Assert.False(UI.Pri_Reloading.gameObject.activeSelf);

        Shoot(1);
        Assert.True(UI.Pri_Reloading.gameObject.activeSelf);
        // Pressing fire during a reload shows the reloading text, which is gone within 2 s.
        Press("Player ButtonFire_Pressed");
        Assert.True(P.Relaoding_Text.activeSelf);
        Press("Player ButtonFire_Released");
        Wait(2);
        Assert.False(P.Relaoding_Text.activeSelf);
    }

    [Fact]
    public void Weapon_change_shows_the_rifle_and_held_fire_shoots_until_released()
    {
        PlayerPrefs.SetInt("Secondary_Weapon", 2);
        Level(1, 1);
        Press("Player ButtonWepaonChange_Pressed");
        Assert.True(P.Weapons[2].activeSelf);
        Assert.False(P.Weapons[0].activeSelf);
        Assert.True(UI.Weapon_Image[2].activeSelf);
        Assert.Equal("18/30", UI.B_RB.text);
        Press("Player ButtonFire_Pressed");
        Wait(0.5f);
        // A rifle magazine of 18 fires 3 or 4 rounds in half a second of held fire; the range
        // allows for frame timing.
        int shots = 18 - P.Sec_Loaded_Bullets;
        Assert.InRange(shots, 3, 4);
        Assert.Equal(P.Sec_Weapon_Damage, Bullets("PlayerBullet")[0].GetComponent<Bullet>().BulletDamage);
        Press("Player ButtonFire_Released");
        Wait(0.5f);
        // At most one more round leaves after release.
        Assert.InRange(18 - P.Sec_Loaded_Bullets, shots, shots + 1);
        Press("Player ButtonWepaonChange_Pressed");
        Assert.True(P.Weapons[0].activeSelf);
        Assert.Equal("6/15", UI.B_RB.text);
    }

    [Fact]
    public void Rifle_reloads_itself_when_its_magazine_runs_dry()
    {
        PlayerPrefs.SetInt("Secondary_Weapon", 2);
        Level(1, 1);
        Press("Player ButtonWepaonChange_Pressed");
        Press("Player ButtonFire_Pressed");
        // Three seconds of held fire empties all 18; the reload takes 18 from the 30 in reserve,
        // giving "18/12", and the next round moves the last 12 across, giving "12/0".
        Wait(3);
        Assert.Equal("0/30", UI.B_RB.text);
        Assert.True(UI.Sec_Reloading.gameObject.activeSelf);
        Wait(3.6f);
        Assert.Equal("18/12", UI.B_RB.text);
        Press("Player ButtonFire_Pressed");
        Wait(3);
        Assert.Equal("0/12", UI.B_RB.text);
        Wait(3.6f);
        Assert.Equal("12/0", UI.B_RB.text);
    }

    [Theory]
    [InlineData(0, 0, 2, "6/13", "4/15")]   // a full magazine's worth in reserve: topped up
    [InlineData(5, 0, 20, "17/0", "2/15")]  // a small reserve: all of it moves across
    public void Reload_tops_up_the_magazine_from_the_reserve(int magazineTier, int bulletsTier, int shots, string after, string before)
    {
        // Row 1 has a 6-round magazine: after 2 shots, 2 rounds are taken from 15, giving "6/13".
        // Row 2 has 22: after 20 shots, all 15 in reserve move across, giving 2 + 15 = 17.
        PlayerPrefs.SetInt("P_M", magazineTier);
        PlayerPrefs.SetInt("P_B", bulletsTier);
        Level(1, 1);
        Shoot(shots);
        Assert.Equal(before, UI.B_RB.text);
        Press("Player ButtonRelaod_Pressed");
        Assert.True(UI.Pri_Reloading.gameObject.activeSelf);
        // The reload is still running at 3.3 s and finished by 3.6 s.
        Wait(3.3f);
        Assert.Equal(before, UI.B_RB.text);
        Wait(0.3f);
        Assert.Equal(after, UI.B_RB.text);
        Assert.False(UI.Pri_Reloading.gameObject.activeSelf);
    }

    [Fact]
    public void Kick_pushes_an_enemy_in_reach_back_and_hurts_it()
    {
        Level(1, 1);
        var enemy = GameObject.Find("Enemy0").GetComponent<Enemy_Controller>();
        // Walking right for 1.6 s brings Enemy0 within kick reach.
        Press("Player ButtonRight_Pressed");
        Wait(1.6f);
        Press("Player ButtonRight_Released");
        float x = enemy.transform.position.x;
        Press("Player ButtonKick_Pressed");
        // The player stands still during the kick and returns to speed 4 after it; the kick takes
        // 3 of Enemy0's 50 life and pushes it more than 0.5 along x.
        Assert.Equal(0, P.PlayerSpeed);
        Wait(0.9f);
        Assert.Equal(47, enemy.Life);
        Assert.True(enemy.transform.position.x > x + 0.5f);
        Assert.Equal(4, P.PlayerSpeed);
    }

    [Fact]
    public void Grenade_is_thrown_only_when_one_is_saved()
    {
        Level(1, 1);
        // With no grenades saved, the throw button does nothing and leaves the speed unchanged.
        Press("Player Button_GernadeThrow");
        Wait(1);
        Assert.Null(GameObject.Find("ThrowingGernade"));
        Assert.Equal(4, P.PlayerSpeed);

        // The grenade count is read when the level starts, so Restart is needed for the saved 2 to
        // show.
        PlayerPrefs.SetInt("Grenades", 2);
        Press("Canvas Restart_Btn");
        Wait(0.1f);
        Assert.Equal("2", P.Num_Gernade.text);
        // Both the shown and the saved count drop at once on the throw, before the grenade leaves.
        Press("Player Button_GernadeThrow");
        Assert.Equal("1", P.Num_Gernade.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Grenades"));
        Wait(1);
        var thrown = GameObject.Find("ThrowingGernade").GetComponent<Rigidbody>();
        // The grenade is thrown forward and upward.
        Assert.True(thrown.velocity.x > 0 && thrown.velocity.y > 0);
        Assert.False(P.Gernade.activeSelf);
        Assert.Equal(4, P.PlayerSpeed);
    }

    [Theory]
    [InlineData(0, 2, 0, 5, 1, 25, 6, 1f, 20)]
    [InlineData(1, 1, 2, 3, 4, 25, 22, 2f, 150)]
    [InlineData(2, 1, 2, 3, 4, 30, 24, 2f, 160)]
    [InlineData(3, 1, 2, 3, 4, 35, 27, 2f, 170)]
    [InlineData(4, 1, 2, 3, 4, 40, 44, 2f, 180)]
    public void Upgrade_tiers_give_the_weapon_figures(int weapon, int d, int m, int r, int b, int damage, int magazine, float reload, int bullets)
    {
        // Weapon index 0 to 4 picks the key prefix that the four upgrade tiers (_D, _M, _R, _B)
        // are saved under; Secondary_Weapon 0 reads the pistol's figures.
        var key = new[] { "P", "M4A1", "AK47", "AK5C", "M60E4" }[weapon];
        PlayerPrefs.SetInt("Secondary_Weapon", weapon);
        PlayerPrefs.SetInt(key + "_D", d);
        PlayerPrefs.SetInt(key + "_M", m);
        PlayerPrefs.SetInt(key + "_R", r);
        PlayerPrefs.SetInt(key + "_B", b);
        Level(1, 1);
        // Row 1 gives pistol damage tier 2 a damage of 25, magazine tier 0 a magazine of 6, and
        // bullet tier 1 a reserve of 20.
        var figures = weapon == 0
            ? (P.Pri_Weapon_Damage, P.Pri_Weapon_Magazine, P.Pri_Weapon_Reloading, P.Pri_Weapon_Bullets)
            : (P.Sec_Weapon_Damage, P.Sec_Weapon_Magazine, P.Sec_Weapon_Reloading, P.Sec_Weapon_Bullets);
        Assert.Equal((damage, magazine, reload, bullets), figures);
    }
}
