// The two scenes, built in code as the engine's scene files would: 0 the menu, 1 the level.
// Fields the scenes leave unset get blank placeholders, which stand for the missing art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blank fills only fields that are still null. So each explicit assignment must come before that
/// script's Blank call, and code that indexes blank arrays must come after it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Rifle names for weapon slots 1 to 4, with slot 0 being the pistol. Both scenes index this
    /// array the same way.
    /// </summary>
    static readonly string[] Rifles = { "M4A1", "AK47", "AK5C", "M60E4" };

    public static void Menu()
    {
        var canvas = Obj("Canvas");
        canvas.AddComponent<AudioSource>();
        var menu = canvas.AddComponent<MainMenu>();
        // These texts repeat by hand the numbers that Level sets (TargetDistance 20, L_Time 30,
        // TotalEnemies 5), so a change on either side needs the other.
        menu.Descriptions = new[] { "Walk 20 metres through the enemy lines", "Stay alive for 30 seconds", "Kill all 5 enemies" };
        menu.LevelSelection = Obj("LevelSelection", canvas);
        menu.LoadingBar = Obj("LoadingBar", canvas).AddComponent<Image>();
        menu.LoadingBar.fillAmount = 0;

        // The object is made hidden, so the shop script added next, and everything under it, wakes
        // only when this object is shown.
        var store = Obj("shop", canvas, shown: false);
        var s = store.AddComponent<shop>();
        menu.Shop = store;
        // Index 0 is the pistol and starts shown. The rest take Rifles[i - 1] and stay hidden, so
        // i = 2 gives AK47.
        s.Weapons = Enumerable.Range(0, 5).Select(i => Obj(i == 0 ? "Pistol" : Rifles[i - 1], store, shown: i == 0)).ToArray();
        foreach (var w in s.Weapons) Obj("Buy", w);
        s.PriceBtn = Enumerable.Range(0, 4).Select(i => Obj("PriceBtn" + i, store)).ToArray();
        // Each Text is named from the last character of its button's name, so PriceBtn2 holds
        // U_Price2. This pairing holds only while there are at most ten buttons.
        s.U_Prices = s.PriceBtn.Select(b => Obj("U_Price" + b.name.Last(), b).AddComponent<Text>()).ToArray();
        Blank(s);
        // Index 1 relies on the six-element arrays that Blank makes. These objects are marked
        // active but wake only once the hidden shop is shown.
        foreach (var g in new[] { s.Arrow_Indicator1, s.Arrow_Indicator2, s.PlayOff_Btn, s.OtherObjects[1], s.Active_Btns[1] }
                 .Concat(s.LR_Btns).Concat(s.StoreInvenotry_Btns))
            g.SetActive(true);
        // Descriptions is a string array, which is not a placeholder kind, so Blank leaves it as
        // set.
        Blank(menu);

        Obj("Analytics").AddComponent<AnalyticsManager>();
        Obj("Ads").AddComponent<GoogleMobileAdsImplement>();
        Obj("XML").AddComponent<DataLoader_Xml>();
        Obj("TestXML").AddComponent<Test_XML>();
    }

    public static void Level()
    {
        var manager = Obj("GameManager");
        manager.AddComponent<AudioSource>();
        var gm = manager.AddComponent<GameManager>();
        // These are parallel arrays indexed by mode. Mode 0 "D" needs 20 metres and pays 100, mode
        // 1 "S" pays 150, and mode 2 "KC" needs 5 kills, one for each enemy made at the end of
        // Level, and pays 200.
        gm.Levelmode = new[] { "D", "S", "KC" };
        gm.TargetDistance = new[] { 20, 0, 0 };
        gm.TotalEnemies = new[] { 0, 0, 5 };
        gm.Reward = new[] { 100, 150, 200 };
        gm.L_Time = 30;
        Blank(gm);

        Obj("UpGrades").AddComponent<UpGrades>();

        var player = Obj("Player");
        // A yaw of 90 degrees turns forward (+z) to +x. That is the axis along which the enemies
        // (x 10 to 34) and FinalPosition (x 60) lie.
        player.transform.eulerAngles = new Vector3(0, 90, 0);
        player.AddComponent<AudioSource>();
        var pc = player.AddComponent<Player_Controller>();
        // Obj copies the parent's rotation, so the soldier and its weapons face +x too.
        var soldier = Obj("US_SOLDIER01", player);
        Soldier_Animator(soldier.AddComponent<Animator>());
        soldier.AddComponent<Sub_Controller>();
        pc.Soldier = soldier;
        pc.Weapons = new GameObject[5];
        pc.Weapons[0] = Obj("Pistol", soldier, 0.5f, 1.2f);
        pc.Pistol_Nosel = Obj("Pistol_Nosel", pc.Weapons[0], 0.8f, 1.2f);
        pc.PistolMuzzleFlash = Obj("PistolMuzzleFlash", pc.Weapons[0], 0.8f, 1.2f, shown: false);
        for (int i = 1; i <= 4; i++)
        {
            pc.Weapons[i] = Obj(Rifles[i - 1], soldier, 0.5f, 1.2f, shown: false);
            Obj("PR_Nosel", pc.Weapons[i], 1f, 1.2f);
            Obj("R_Flash", pc.Weapons[i], 1f, 1.2f, shown: false);
        }
        // The Kick pose in Soldier_Animator is keyed by this object's name, so renaming one needs
        // the other.
        Obj("Bip001 R Foot", soldier, 0.2f, 0.3f).AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        pc.Gernade = Obj("Gernade", soldier, 0.3f, 1.5f, shown: false);
        // Physics pairs only colliders under different roots, so this body and the foot never
        // touch each other, only colliders under other roots such as the enemies.
        Obj("PlayerBody", soldier, 0, 1).AddComponent<BoxCollider>().size = new Vector3(0.6f, 2, 0.6f);
        pc.grenadePosition = Obj("GrenadeMarker", player, 3, 2);
        pc.DeadBody = Obj("DeadBody", player, shown: false);
        pc.StartPosition = Obj("StartPosition");
        pc.FinalPosition = Obj("FinalPosition", null, 60);
        // These two positions match L1 (z 2) and R1 (the origin), which are made at the end of
        // Level.
        pc.PlayerPosition_L = Obj("PlayerPosition_L", null, 0, 0, 2);
        pc.PlayerPosition_R = Obj("PlayerPosition_R");
        pc.Cam = Obj("Cam");
        pc.ChildCam = Obj("ChildCam", pc.Cam, 0, 3, -8);
        var bullet = Obj("Bullet");
        // Prefab must come before AddComponent. The template is then out of the scene, so its
        // Bullet script never wakes or updates and its collider never touches anything; only the
        // copies made by Instantiate run.
        Engine.Prefab(bullet);
        bullet.AddComponent<Bullet>();
        bullet.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        pc.Bullet = bullet;
        pc.ThrowingGernade = Obj("ThrowingGernade");
        // The same order is used here, so Physics never moves the template grenade's Rigidbody.
        Engine.Prefab(pc.ThrowingGernade);
        pc.ThrowingGernade.AddComponent<Rigidbody>();
        Blank(pc);

        var canvas = Obj("Canvas");
        var ui = canvas.AddComponent<UI_Manager>();
        ui.DarkScreen = Obj("DarkScreen", canvas, shown: false);
        ui.DarkScreen.AddComponent<Image>();
        Blank(ui);
        // This line indexes blanks, so it must follow Blank(ui). Because the canvas is shown,
        // these objects wake at once.
        foreach (var g in new[] { ui.InGameGUI, ui.Radar_Cam, ui.Weapon_Image[0], ui.PlayerMsgs[2] }) g.SetActive(true);
        // Blank makes component blanks shown, so these two are hidden here through their objects.
        ui.Pri_Reloading.gameObject.SetActive(false);
        ui.Sec_Reloading.gameObject.SetActive(false);

        Obj("L1", null, 0, 0, 2);
        Obj("R1");
        for (int type = 0; type <= 4; type++) Enemy(type, bullet);
    }

    static void Enemy(int type, GameObject bullet)
    {
        // Enemies stand 6 apart: type 0 at x 10 and type 4 at x 34. Every part below shares that
        // x.
        float x = 10 + 6 * type;
        var root = Obj("Enemy" + type, null, x);
        var anim = root.AddComponent<Animator>();
        anim.states = new List<AnimatorState>
        {
            State("Kicked", a => a.GetBool("Kicked"), 0.5f),
            State("Attack[Pistol]", a => a.GetBool("Attack") && a.GetInteger("Weapons") == 1, 0.5f, (0.1f, "Call_Player_Pistol_Muzzle"), (0.3f, "Stop_Player_Pistol_Muzzle")),
            State("Attack[Rifle]", a => a.GetBool("Attack") && a.GetInteger("Weapons") == 2, 0.3f, (0.05f, "Call_Player_Rifle_Muzzle"), (0.2f, "Stop_Player_Rifle_Muzzle")),
            State("Walk", a => a.GetBool("Walk"), 1f),
            State("Idle", null, 1f),
        };
        root.AddComponent<AudioSource>();
        var ec = root.AddComponent<Enemy_Controller>();
        ec.EnemyType = type;
        ec.Bullet = bullet;
        var alive = Obj("DestroyedBody", root, x);
        ec.Enemy_Body = ec.Model = Obj("Enemy_Body", alive, x);
        Materials(ec.Model);
        ec.EnemyBody = Obj("EnemyBody", root, x, 1);
        ec.EnemyBody.tag = "EnemyBody";
        // Against the player's 0.6-wide body, the half-sum on x is 0.7. So enemy 0 at x 10
        // overlaps the player body while that body's x is between 9.3 and 10.7.
        ec.EnemyBody.AddComponent<BoxCollider>().size = new Vector3(0.8f, 2, 0.8f);
        ec.EnemyBody.AddComponent<EnemyBodyCollision>().Enemy = root;
        ec.DestroyedBody = alive;
        ec.EnemyWeapon = new GameObject[5];
        ec.DeadBody_Weapon = new GameObject[5];
        ec.DeadBody = Obj("DeadBody", root, x, shown: false);
        ec.DeadBody.AddComponent<Rigidbody>();
        ec.DeadBody.AddComponent<DeadBody_Force>().Enemy = root;
        ec.DeadModel = Obj("DeadModel", ec.DeadBody, x);
        Materials(ec.DeadModel);
        for (int i = 0; i <= 4; i++)
        {
            ec.EnemyWeapon[i] = Obj("Weapon" + i, root, x, 1.2f, 0.4f, shown: false);
            Obj("Nosel", ec.EnemyWeapon[i], x, 1.2f, 1f);
            Obj("MuzzleFlash", ec.EnemyWeapon[i], x, 1.2f, 1f).tag = "Enemy_MuzzleFlash";
            var dropped = ec.DeadBody_Weapon[i] = Obj("DroppedWeapon" + i, ec.DeadBody, x, 0.2f, shown: false);
            dropped.tag = "EnemyWeapon";
            dropped.AddComponent<Rigidbody>();
            dropped.AddComponent<DeadBody_Force>().Enemy = root;
        }
        // Only type 1 gets this field. It is found by the child name given in the loop above,
        // which must stay MuzzleFlash.
        if (type == 1) ec.PistolMuzzleFlash = ec.EnemyWeapon[1].transform.Find("MuzzleFlash").gameObject;
        ec.EnemyHealth = Obj("EnemyHealth", root, x, 2.5f);
        ec.Destintaion = Obj("Destination" + type, null, x - 2);
        Blank(ec);
    }

    static void Soldier_Animator(Animator anim)
    {
        anim.SetInteger("Weapon", 1);
        anim.states = new List<AnimatorState>
        {
            State("Throw", a => a.GetBool("Gernade"), 1f, (0.3f, "Player_Throw_Gernade"), (0.7f, "Stop_Player_Throw_Gernade")),
            State("Kick", a => a.GetBool("kick"), 0.9f),
            State("Fire[Pistol]", a => a.GetBool("Fire") && a.GetInteger("Weapon") == 1, 0.3f, (0.05f, "Call_Player_Pistol_Muzzle"), (0.2f, "Stop_Player_Pistol_Muzzle")),
            State("Fire[Rifle]", a => a.GetBool("Fire") && a.GetInteger("Weapon") == 2, 0.15f, (0.05f, "Call_Player_Rifle_Muzzle"), (0.1f, "Stop_Player_Rifle_Muzzle")),
        };
        // Indices 1, 2 and 3 are Kick, Fire[Pistol] and Fire[Rifle], so inserting a state before
        // them shifts what these lines change.
        anim.states[1].pose["Bip001 R Foot"] = new Vector3(0, 1, 1.2f);
        anim.states[2].playToEnd = anim.states[3].playToEnd = true;
        // C# gives each iteration its own walk and when, so each lambda keeps its own bool name.
        // Six walk states are added this way.
        foreach (var (walk, when) in new[] { ("WalkFWD", "Walk"), ("WalkLFT", "Left"), ("WalkRGT", "Right") })
        {
            anim.states.Add(State(walk + "[Pistol]", a => a.GetBool(when) && a.GetInteger("Weapon") == 1, 1f));
            anim.states.Add(State(walk + "[Rifle]", a => a.GetBool(when) && a.GetInteger("Weapon") == 2, 1f));
        }
        anim.states.Add(State("Idle", null, 1f));
    }

    static AnimatorState State(string name, Func<Animator, bool> when, float length, params (float, string)[] events) =>
        new AnimatorState { name = name, when = when, length = length, events = events };

    static void Materials(GameObject model) =>
        model.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };

    // A new object at a world position, under its parent, shown or hidden.
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool shown = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (parent != null) go.transform.rotation = parent.transform.rotation;
        go.transform.position = new Vector3(x, y, z);
        go.SetActive(shown);
        return go;
    }

    // Gives each unset public field of the placeholder kinds a blank one (arrays of six); a blank
    // object is hidden, a blank text, bar or image is shown.
    static void Blank(MonoBehaviour script)
    {
        foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (f.GetValue(script) != null || !new[] { typeof(GameObject), typeof(Text), typeof(Slider), typeof(Image), typeof(AudioClip), typeof(Texture) }.Contains(type))
                continue;
            // GameObject blanks come hidden. Text, Slider and Image come on shown child objects.
            // AudioClip and Texture are named objects outside the hierarchy.
            Func<string, object> make = n =>
                type == typeof(GameObject) ? Obj(n, script.gameObject, shown: false)
                : type == typeof(Text) ? Obj(n, script.gameObject).AddComponent<Text>()
                : type == typeof(Slider) ? Obj(n, script.gameObject).AddComponent<Slider>()
                : type == typeof(Image) ? Obj(n, script.gameObject).AddComponent<Image>()
                : type == typeof(AudioClip) ? new AudioClip { name = n } : (object)new Texture { name = n };
            if (!f.FieldType.IsArray) { f.SetValue(script, make(f.Name)); continue; }
            // The array is made with the element type so that it fits fields such as Text[]. A
            // field named X gets X0 to X5.
            var array = Array.CreateInstance(type, 6);
            for (int i = 0; i < 6; i++) array.SetValue(make(f.Name + i), i);
            f.SetValue(script, array);
        }
    }
}
