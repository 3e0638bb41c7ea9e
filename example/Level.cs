using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the level's scene in code, as the engine would load it, and wires the scripts' public
/// fields as the scene does. The camera looks along +x at the start.
/// </summary>
public static class Level
{
    // Enemy clips: the three death clips, the hit reaction and the fire stance.
    public static readonly string[] enemyClips = { "Die_knocked_backward", "Daying_on_belt", "MG_Die_on_back", "MG_Die_on_belt", "Fire_standing" };

    /// <summary>
    /// Only scene index 1 is built; any other index, including the menu at 0, prints a line and
    /// leaves the scene empty.
    /// </summary>
    public static void Build(int scene)
    {
        if (scene != 1)
        {
            Console.WriteLine("load level " + scene + ": the main menu, not part of this code; nothing is built");
            return;
        }
        // Global.currentLevel must be set before this runs, since it decides which enemy component
        // Enemy adds.
        Console.WriteLine("load level 1 as level " + Global.currentLevel);

        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Make("GunCamera", parent: cam).AddComponent<Camera>();
        // PlayerRotation and RotateCamera sit on the camera object, so the look angles are the
        // camera's own rotation.
        PlayerRotation pr = cam.AddComponent<PlayerRotation>();
        RotateCamera rc = cam.AddComponent<RotateCamera>();

        GameObject player = Make("Player", 0, -1, 0);
        pr.character = player.AddComponent<CharacterController>();
        PlayerProperties pp = pr.SPlayerProperties = player.AddComponent<PlayerProperties>();
        // The bullet template stays inactive, so its AS_Bullet never starts, casts or destroys
        // itself; guns only hold a reference to it.
        GameObject bullet = Make("Bullet", active: false);
        bullet.AddComponent<AS_Bullet>();
        // Seconds between shots: 0.5 for GunTT and 0.1 for GunMachine. The last weapons get no
        // bullet and so no Gun component.
        pp.GunTT = Weapon("GunTT", player, bullet, 0.5f, "TTReload");
        pp.GunTTParent = Make("GunTTParent", parent: player, active: false);
        pp.GunMachine = Weapon("GunMachine", player, bullet, 0.1f, "Reload");
        pp.RL = Weapon("RL", player, null, 0);
        pp.rocketGun = Weapon("rocketGun", player, null, 0);
        pp.bazokaGun = Weapon("bazokaGun", player, null, 0);
        pr.rlRocket = Make("rlRocket", 0, -0.2f, 0.5f);
        pr.rlRocket.AddComponent<Rigidbody>();
        pr.prefebRLPartical = Make("RLParticle", active: false);
        pr.prefabExplosion = Make("Explosion", active: false);
        // Every layer but layer 2: 1 << 2 is 4, and ~4 clears only that bit. Layer 2 is where each
        // enemy's root collider is put.
        pr.layerMask = ~(1 << 2);
        pr.cameraPos = cam;
        pr.ReloadSound = Sound("reload");
        pr.EmptyBurstSound = Sound("empty");
        pr.RLFireSound = Sound("rocket");
        pr.blastFireSound = Sound("blast");
        pr.texSnipper = new GUIStyle(); pr.texRL = new GUIStyle(); pr.texSecGun = new GUIStyle(); pr.texDifGun = new GUIStyle();
        pr.texResume = new GUIStyle(); pr.texRestart = new GUIStyle(); pr.texMenu = new GUIStyle();

        GUI_Script gui = Make("GUI").AddComponent<GUI_Script>();
        gui.gameObject.AddComponent<AudioSource>().clip = Sound("click");
        gui.health = Make("Health");
        pr.healthText = Add<Text>("HealthText", gui.health);
        gui.healthBar = Add<Image>("HealthBar", gui.health);
        gui.scoreText = Add<Text>("Score");
        gui.bScoreText = Add<Text>("BestScore");
        pr.zoomSlider = Add<Slider>("ZoomSlider");
        Clips(pr.zoomSlider.gameObject, 0.5f, "zoom_animation_out");
        pr.weaponAnimator = Add<Animator>("WeaponDialog", active: false);
        // Names run WeaponIcon1 to WeaponIcon5, while the array indices run 0 to 4.
        pr.currentWeaponImage = Enumerable.Range(1, 5).Select(i => Add<Image>("WeaponIcon" + i, active: false)).ToArray();
        pr.weaponAnimation = Enumerable.Range(1, 5).Select(i => Clips(Make("WeaponAnimation" + i), 0.5f, "gunOut").gameObject).ToArray();
        pr.buyDialog = Make("BuyDialog", active: false);
        pr.gunName = Add<Text>("GunName", pr.buyDialog);
        pr.gunImage = Add<Image>("GunImage", pr.buyDialog);
        pr.gunSprite = new[] { new Sprite { name = "mp5k" }, new Sprite { name = "UMP" } };
        pr.controller = gui.controller = Make("Controller");
        pr.gameController = Make("GameController");
        pr.animator = Add<Animator>("ContainerAnimator", active: false);
        pr.animator1 = pr.animator.gameObject;
        pr.store = Make("Store").AddComponent<Purchaser>();
        gui.levelFailed = Make("LevelFailed", active: false);
        gui.levelComp = Make("LevelComplete", active: false);
        gui.pauseGame = Make("PausePanel", active: false);
        gui.pauseBtn = Make("PauseButton");
        gui.map = Make("Map");
        gui.aimPoint = Make("AimPoint");
        gui.splashText = Make("SplashText");
        gui.main = Add<GUITexture>("Main");
        gui.bob = Add<GUITexture>("Bob");
        // GUI_Script rotates pCam's parent on death, so the death camera needs this parent object.
        gui.pCam = Add<Camera>("DeathCamera", Make("DeathCameraParent"));
        gui.pCam.enabled = false;
        // GUI_Script plays Daying_on_belt on this body when health reaches zero, so the clip must
        // be added here.
        gui.playerBody = Clips(Make("PlayerBody"), 2, "Daying_on_belt").gameObject;
        Make("Ads").AddComponent<AdController>();

        // The joystick zone in the lower left; the aim zones cover the rest of the screen.
        rc.touchZone = Zone("JoystickZone", 0, 0, 480, 400);
        // The joystick sits on the zone's own object, which is where the stick position is read
        // from.
        rc.stick = rc.touchZone.gameObject.AddComponent<Joystick_Script>();
        // With the joystick zone, the six aim zones tile a 1920 by 1080 area: x from 0 to 480,
        // 1200 and 1920, and y split at 400 and 740 on the left and at 540 elsewhere.
        rc.aimZone = Zone("AimZone", 480, 0, 720, 540);
        rc.aimZone1 = Zone("AimZone1", 1200, 0, 720, 540);
        rc.aimZone2 = Zone("AimZone2", 480, 540, 720, 540);
        rc.aimZone3 = Zone("AimZone3", 1200, 540, 720, 540);
        rc.aimZone4 = Zone("AimZone4", 0, 400, 480, 340);
        rc.aimZone5 = Zone("AimZone5", 0, 740, 480, 340);

        // The "Level" tag is how AS_BulletHiter and the status print find this object.
        // CharacterEnemyAI completes the level once it has no children left.
        GameObject level = Make("Level");
        level.tag = "Level";
        level.AddComponent<CharacterEnemyAI>();
        // Order matters: Enemy2 starts inactive as the Level's second child, the one
        // AS_BulletHiter.OnDestroy activates.
        Enemy(level, "Enemy1", 10, true);
        Enemy(level, "Enemy2", 12, false);

        // Targets in the other directions: a gate along +z, a container along -z, a tower along -x,
        // and the ground below.
        Solid(Make("Military_gate1", 0, 0, 10), 1, "Gate");
        Solid(Make("Container", 0, 0, -10), 1, "Container");
        Solid(Make("Tower", -10, 0, 0), 1, "Tower");
        // A radius of 998 at y = -1000 puts the top of the ground at y = -2, one unit below the
        // player.
        Solid(Make("Terrain", 0, -1000, 0), 998, "Terrain");
    }

    // An enemy on the camera's line: three hits kill it, a hit on its head at once. Its path leads
    // from its spot towards the camera and out of the trigger around that spot.
    static void Enemy(GameObject level, string name, float x, bool active)
    {
        GameObject e = Make(name, x, 0, 0, level, active);
        AS_BulletHiter hiter = e.AddComponent<AS_BulletHiter>();
        hiter.prefebFireEffect = Make("FireEffect", active: false);
        hiter.hsSound = Make("HeadShotSound", parent: e);
        hiter.hsSound.AddComponent<AudioSource>().clip = Sound("headshot");
        // This must match the lookup in AS_BulletHiter.OnHit, which expects EnemyAnimation on
        // level 1 and EnemyController elsewhere.
        EnemyController ec = Global.currentLevel == 1 ? e.AddComponent<EnemyAnimation>() : e.AddComponent<EnemyController>();
        ec.totHit = 3;
        ec.mSlider = Add<Slider>("HitSlider", e, false);
        Clips(e, 2, enemyClips);
        e.AddComponent<Rigidbody>();
        // The root collider is untagged and on layer 2, so OnHit ignores hits on it and
        // pr.layerMask skips it.
        Solid(e, 0.3f).gameObject.layer = 2;
        // The waypoint lies 3 units nearer the camera, e.g. 7 for the enemy at 10.
        e.AddComponent<PathScript>().waypoints = new[] { Make(name + "Waypoint", x - 3, 0, 0).transform };
        Collider trigger = Solid(Make(name + "Trigger", x, 0, 0), 1);
        trigger.isTrigger = true;
        trigger.gameObject.AddComponent<Script>();
        // Body and head carry the tag OnHit accepts, and the name "head" is what makes a hit kill
        // at once.
        Solid(Make("body", x, 0, 0, e), 0.5f, "Enemy1");
        Solid(Make("head", x, 1.2f, 0, e), 0.25f, "Enemy1");
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // Parenting comes before positioning, so the coordinates given are world positions.
        g.transform.parent = parent ? parent.transform : null;
        g.transform.position = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent: parent, active: active).AddComponent<T>();
    }

    static GameObject Weapon(string name, GameObject player, GameObject bullet, float rateOfFire, params string[] clips)
    {
        GameObject g = Clips(Make(name, parent: player, active: false), 1, clips).gameObject;
        if (bullet)
        {
            Gun gun = g.AddComponent<Gun>();
            gun.bullet = bullet;
            gun.rateOfFire = rateOfFire;
        }
        return g;
    }

    static Animation Clips(GameObject g, float length, params string[] names)
    {
        Animation a = g.AddComponent<Animation>();
        foreach (string n in names) a.AddClip(new AnimationClip { name = n, length = length }, n);
        return a;
    }

    static AudioClip Sound(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Untagged by default; explosions are counted among untagged objects.
    /// </summary>
    static Collider Solid(GameObject g, float radius, string tag = "Untagged")
    {
        g.tag = tag;
        Collider c = g.AddComponent<Collider>();
        c.radius = radius;
        return c;
    }

    static GUITexture Zone(string name, float x, float y, float width, float height)
    {
        GUITexture zone = Add<GUITexture>(name);
        zone.pixelInset = new Rect(x, y, width, height);
        return zone;
    }
}
