/*
 * Checks enemies through the Play base helpers. It covers how bullets and hits drain an enemy's
 * life, when it dies and what that does to the goal counter and score. It also checks that enemies
 * shoot only once the player is in range, with armour absorbing hits before health, and that each
 * mode raises enemy life and bullet damage.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    /// <summary>
    /// Enemies are looked up by scene name, "Enemy" followed by a type from 0 to 4.
    /// </summary>
    static Enemy_Controller Enemy(int type) => GameObject.Find("Enemy" + type).GetComponent<Enemy_Controller>();


    [Fact]
    public void Bullets_hurt_an_enemy_and_the_hit_after_its_life_runs_out_kills_it()
    {
        // Damage tier 2 gives the pistol 25 damage, so type 0's life of 50 goes to 25, then 0, and
        // only the third shot kills.
        PlayerPrefs.SetInt("P_D", 2);
        Level(1, 2);
        var enemy = Enemy(0);
        Wait(1);
        Shoot(1);
        Wait(0.5f);
        Assert.Equal(25, enemy.Life);
        Shoot(1);
        Wait(0.5f);
        Assert.Equal(0, enemy.Life);
        Assert.False(enemy.Dead);
        // The goal counts enemies still alive: it stays at 5 while the drained enemy lives and
        // drops to 4 on its death.
        Assert.Equal(5, UI.Goal.value);

        Shoot(1);
        Wait(0.5f);
        Assert.True(enemy.Dead);
        Assert.True(enemy.DeadBody.activeSelf);
        Assert.False(enemy.DestroyedBody.activeSelf);
        Assert.False(enemy.enabled);
        Assert.Null(enemy.DeadBody_Weapon[0].transform.parent);
        Assert.True(enemy.DeadBody_Weapon[0].GetComponent<Rigidbody>().velocity.magnitude > 0);
        Assert.Equal(4, UI.Goal.value);
        Wait(3);
        // Three seconds after death the object is destroyed, which Unity-style equality reports as
        // null.
        Assert.True(enemy == null);

        // Killing the other four with two hits each completes the kill mission with a score of
        // 150.
        for (int type = 1; type <= 4; type++)
            for (int hit = 0; hit < 2; hit++) Press("Enemy" + type + " Enemy_Hit 1000");
        Wait(0.1f);
        Assert.True(UI.LevelFinshed_Check);
        Assert.Equal("150", UI.Scores_Text.text);
    }

    [Fact]
    public void Enemy_in_range_shoots_and_armour_takes_the_hits_before_health()
    {
        PlayerPrefs.SetInt("Armor", 5);
        PlayerPrefs.SetInt("Medkit", 25);
        Level(1, 1);
        Wait(1);
        // No enemy bullet exists until the player has walked right for 0.5 s into range.
        Assert.DoesNotContain(Engine.Objects, g => g.tag == "EnemyBullet");
        Press("Player ButtonRight_Pressed");
        Wait(0.5f);
        Press("Player ButtonRight_Released");
        Wait(0.3f);
        Assert.Single(Engine.Objects, g => g.tag == "EnemyBullet");
        // Type 0 bullets do 3 damage in mode 1, so three hits take armour from 7 to -2 (7 - 9),
        // ending the loop while health is still 145, and the saved armour drops to 2.
        for (int i = 0; i < 200 && P.Player_Armor >= 0; i++) Wait(0.02f);
        Assert.Equal(145, P.Player_Health);
        Assert.Equal(7 - 3 * 3, P.Player_Armor);
        Assert.Equal(2, PlayerPrefs.GetInt("Armor"));
        Assert.Equal("0%", UI.Armor_Text.text);
        // Once armour is gone, the next 3-damage hit lowers health from 145 to 142, and the saved
        // medkit count drops from 25 to 24.
        for (int i = 0; i < 500 && P.Player_Health == 145; i++) Wait(0.02f);
        Assert.Equal(142, P.Player_Health);
        Assert.Equal("142%", UI.Health_Text.text);
        Assert.Equal(24, PlayerPrefs.GetInt("Medkit"));
    }

    [Theory]
    [InlineData(1, 0, 0)]
    [InlineData(2, 25, 1)]
    [InlineData(3, 50, 2)]
    public void Enemy_types_get_their_life_and_damage_raised_by_the_mode(int mode, int life, int damage)
    {
        // Each mode above 1 adds 25 life and 1 bullet damage to every type; mode 3 makes type 2
        // 150 life and 9 damage.
        Level(mode, 1);
        var expected = new[] { (50, 3), (50, 5), (100, 7), (100, 8), (100, 10) };
        for (int type = 0; type <= 4; type++)
            Assert.Equal((expected[type].Item1 + life, expected[type].Item2 + damage), (Enemy(type).Life, Enemy(type).BulletDamage));
    }
}
