using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the level from commands typed on standard input, one a line (see README), and after each
/// prints what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    // A new run: the engine and the game's shared state as at launch, and level 1 loaded.
    public static void Start()
    {
        // Float parsing and the printed numbers use '.' whatever the machine's locale is.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Engine.levelBuilder = Level.Build;
        Global.loadDefaultValue();
        // These are zeroed and the level is set before Build, because Build reads currentLevel.
        Global.totEnemy = Global.checkPoint = 0;
        Global.currentLevel = 1;
        Level.Build(1);
    }

    public static void Run(string line)
    {
        // A null separator splits on any whitespace. Blank lines give no words and are skipped, as
        // are lines starting with #.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        try
        {
            switch (w[0])
            {
                case "frames":
                    // A missing or bad argument throws, is reported below, and skips the status
                    // print.
                    for (int n = int.Parse(w[1]); n > 0; n--) Engine.Frame();
                    break;
                case "press":
                    Press(w[1]);
                    break;
                case "slider":
                    PlayerRotation pr = Find<PlayerRotation>();
                    pr.zoomSlider.value = float.Parse(w[1]);
                    // Setting the value does not call the handler here, so it is called directly.
                    pr.sliderValueChange();
                    break;
                case "touch":
                    // The touch phase is parsed ignoring case; key names must match KeyCode
                    // exactly.
                    Input.AddTouch(new Touch { fingerId = int.Parse(w[1]), phase = Enum.Parse<TouchPhase>(w[2], true), position = new Vector2(float.Parse(w[3]), float.Parse(w[4])) });
                    break;
                case "key":
                    Input.AddKeyDown(Enum.Parse<KeyCode>(w[1]));
                    break;
                default:
                    throw new ArgumentException("unknown command");
            }
        }
        catch (Exception e)
        {
            // Method.Invoke wraps a handler's exception, so the inner message is reported instead.
            Console.WriteLine("error: " + line.Trim() + ": " + (e.InnerException ?? e).Message);
            return;
        }
        Show();
    }

    // A button press runs its handler, and the frame's end (destroys, scene loads) follows.
    static void Press(string handler)
    {
        // PlayerRotation is searched first, so a handler name on both types runs only there.
        foreach (Type type in new[] { typeof(PlayerRotation), typeof(GUI_Script) })
        {
            // Only parameterless methods match, since they are invoked with no arguments.
            MethodInfo method = type.GetMethod(handler, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            Object target = Object.FindObjectOfType(type);
            if (method != null && target)
            {
                Engine.StartNew();
                method.Invoke(target, null);
                Engine.EndOfFrame();
                return;
            }
        }
        throw new ArgumentException("no button calls " + handler);
    }

    static T Find<T>() where T : Object
    {
        return (T)Object.FindObjectOfType(typeof(T));
    }

    static void Show()
    {
        PlayerRotation pr = Find<PlayerRotation>();
        GUI_Script gui = Find<GUI_Script>();
        string time = "t=" + Time.time.ToString("0.00");
        // No PlayerRotation means a scene without the level, such as the menu.
        if (!pr)
        {
            Console.WriteLine(time + " no level loaded");
            return;
        }
        Color c = pr.healthText.color;
        string colour = c.Equals(Color.green) ? "green" : c.Equals(Color.yellow) ? "yellow" : c.Equals(Color.red) ? "red" : "none";
        Texture crosshair = Engine.drawn.Select(d => d.texture).FirstOrDefault(t => t == pr.targetPointer || t == pr.targetPointerRed);
        Vector3 look = pr.transform.eulerAngles;
        Vector3 stick = Find<RotateCamera>().stick.transform.position;
        PlayerProperties pp = pr.SPlayerProperties;
        var guns = new[] { pp.GunTT, pp.GunTTParent, pp.GunMachine, pp.RL, pp.rocketGun, pp.bazokaGun }.Where(g => g.activeSelf).Select(g => g.name);
        var open = new List<string>();
        if (pr.controller.activeSelf) open.Add("controls");
        if (gui.pauseGame.activeSelf) open.Add("pause");
        if (gui.levelFailed.activeSelf) open.Add("level-failed");
        if (gui.levelComp.activeSelf) open.Add("level-complete");
        if (pr.buyDialog.activeSelf) open.Add("buy:" + pr.gunName.text);
        if (pr.weaponAnimator.gameObject.activeSelf && pr.weaponAnimator.state == "weapon_dialog_in") open.Add("weapon-dialog");
        if (pr.zoomSlider.gameObject.activeSelf) open.Add("zoom-slider");
        Console.WriteLine($"{time} {pr.healthText.text} {colour} bar={gui.healthBar.fillAmount:0.00} score={gui.scoreText.text} best={gui.bScoreText.text}"
            + $" crosshair={(crosshair ? crosshair.name : "none")} fov={pr.GetComponent<Camera>().fieldOfView:0.#} pitch={look.x:0.#} yaw={look.y:0.#} stick=({stick.x:0},{stick.y:0})"
            + $" weapon={pr.SelWeapon} gun={string.Join("+", guns)} rockets={pr.counterRL} open=[{string.Join(",", open)}]");

        GameObject level = GameObject.FindGameObjectWithTag("Level");
        var enemies = new List<string>();
        for (int i = 0; level && i < level.transform.childCount; i++)
        {
            GameObject e = level.transform.GetChild(i).gameObject;
            Animation a = e.GetComponent<Animation>();
            Vector3 p = e.transform.position;
            // The clip shown is the first playing one in enemyClips order.
            enemies.Add($"{e.name} {(e.activeSelf ? "active" : "inactive")} hits={e.GetComponent<EnemyController>().currentHits}"
                + $" anim={Level.enemyClips.FirstOrDefault(a.IsPlaying) ?? "-"} pos=({p.x:0.0},{p.y:0.0},{p.z:0.0})");
        }
        // GameObject.Find sees only active objects, so a target is listed while it exists and is
        // active.
        var standing = new[] { "Military_gate1", "Container", "Tower" }.Where(n => GameObject.Find(n));
        Console.WriteLine("  enemies: " + (enemies.Count > 0 ? string.Join("; ", enemies) : "none") + " | targets: " + string.Join(",", standing)
            + " | explosions: " + GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Explosion(Clone)"));
    }
}
