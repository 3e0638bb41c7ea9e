/*
 * Plays the example's level from start to finish through text commands sent to Program.Run
 * (touches, button presses, key presses, slider values and frame counts). Each test then checks
 * what the game exposes: HUD texts and colours, the drawn crosshair, the player's angles, enemy
 * hit counts, PlayerPrefs and the lines printed to standard output. The constructor gives every
 * test a fresh output buffer, empty PlayerPrefs and a newly started run that has already had one
 * frame. Time moves forward through "frames n" commands and through Until, so the frame counts in
 * a test are part of what it checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Services;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a new run of the example's level through its commands, as a player would, and
// checks what the player sees.
public class GameTests
{
    /// <summary>
    /// Collects everything printed during the test: sounds as "sound: ...", ads, store calls and
    /// level loads. xUnit builds a new GameTests for each test, so each test starts with an empty
    /// buffer.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// SetOut runs before Program.Start, so anything printed while starting is captured. DeleteAll
    /// keeps scores, bought guns and the selected gun from carrying over from one test to the next.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Program.Start();
        Play("frames 1");
    }

    static void Play(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    // Runs frames until the condition holds, failing after max frames.
    static void Until(Func<bool> condition, int max = 2000)
    {
        // The condition is checked before each frame, so one that already holds runs no frame. The
        // assert rechecks it and fails the test once max frames (2000 by default) have passed
        // without it.
        for (int i = 0; i < max && !condition(); i++) Engine.Frame();
        Assert.True(condition());
    }

    static void Drag(float x0, float y0, float x1, float y1)
    {
        // Each phase gets its own frame, so the game sees began, moved and ended separately. At
        // 180 degrees per 1920 pixels, a 960-pixel drag across turns the view 90 degrees.
        Play($"touch 0 began {x0} {y0}", "frames 1", $"touch 0 moved {x1} {y1}", "frames 1", $"touch 0 ended {x1} {y1}", "frames 1");
    }

    /// <summary>
    /// These are looked up on every use, because retry and level loads replace the objects.
    /// </summary>
    static PlayerRotation Player { get { return (PlayerRotation)Object.FindObjectOfType(typeof(PlayerRotation)); } }
    static GUI_Script Hud { get { return (GUI_Script)Object.FindObjectOfType(typeof(GUI_Script)); } }
    static PlayerProperties Guns { get { return Player.SPlayerProperties; } }
    static EnemyController Enemy(string name) { return GameObject.Find(name).GetComponent<EnemyController>(); }
    /// <summary>
    /// The first of the level's enemy clips that the enemy's Animation reports as playing, or null
    /// if none is; a clip counts as playing only for its length after Play.
    /// </summary>
    static string Playing(Component c) { return Level.enemyClips.FirstOrDefault(c.GetComponent<Animation>().IsPlaying); }
    /// <summary>
    /// The name of the first texture drawn through GUI.DrawTexture, or "none" when nothing was
    /// drawn, which is how the tests see a hidden crosshair.
    /// </summary>
    static string Crosshair { get { return Engine.drawn.Select(d => d.texture.name).FirstOrDefault() ?? "none"; } }
    /// <summary>
    /// x is pitch and y is yaw, each given between 0 and 360, so a pitch of -8.5 reads as 351.5.
    /// </summary>
    static Vector3 Look { get { return Player.transform.eulerAngles; } }

    [Fact]
    public void HudShowsHealthByItsEdgesTheBarAndTheScores()
    {
        // The best score comes from PlayerPrefs and appears after a frame, while the run's own
        // score starts at 0.
        PlayerPrefs.SetInt("Score", 700);
        Play("frames 1");
        Assert.Equal("Health:100%", Player.healthText.text);
        Assert.Equal("0", Hud.scoreText.text);
        Assert.Equal("700", Hud.bScoreText.text);
        // Traced: 301 of 500 is 60.2%, shown as 60% in green, while 300 is also 60% but yellow;
        // 151 (30.2%) is yellow and 150 (30%) is red. The bar fills by the plain fraction, so 300
        // gives 0.6.
        foreach (var (health, text, colour) in new[] { (301f, "Health:60%", Color.green), (300f, "Health:60%", Color.yellow), (151f, "Health:30%", Color.yellow), (150f, "Health:30%", Color.red) })
        {
            Global.currentHealth = health;
            Play("frames 1");
            Assert.Equal(text, Player.healthText.text);
            Assert.Equal(colour, Player.healthText.color);
            Assert.Equal(health / 500, Hud.healthBar.fillAmount);
        }
    }

    [Fact]
    public void CrosshairIsRedOnEnemiesAndContainersPlainElsewhereAndHiddenWhenPaused()
    {
        // The opening view is on a target, so the crosshair is red. A 960-pixel drag turns 90
        // degrees onto another target, and the 1919-pixel drag back turns about 180 degrees onto
        // neither.
        Assert.Equal("red_cursor", Crosshair);
        Drag(500, 500, 1460, 500);
        Assert.Equal("red_cursor", Crosshair);
        Drag(1919, 500, 0, 500);
        Assert.Equal("cursor", Crosshair);
        Play("press pauseBtnScript", "frames 1");
        Assert.Equal("none", Crosshair);
    }

    [Fact]
    public void TouchDragsTurnTheCameraWithinTheClampAndAJoystickFingerNever()
    {
        Vector3 start = Look;
        // Touching and moving to the same point turns nothing. The next move is 192 pixels along x
        // and 90 lower in y from the touch's start: yaw goes from 90 to 108 (192 × 180 / 1920 =
        // 18) and pitch to 351.5.
        Play("touch 0 began 1000 500", "frames 1", "touch 0 moved 1000 500", "frames 1");
        Assert.Equal(start, Look);
        Play("touch 0 moved 1192 410", "frames 1");
        Assert.Equal(108, Look.y, 3);
        Assert.Equal(351.5, Look.x, 3);
        // A move far along y stops the pitch at its limit of 40.
        Play("touch 0 moved 1192 1000", "frames 1");
        Assert.Equal(40, Look.x, 3);
        // The whole move of 990 pixels left of the start gives 90 − 92.8125 = −2.8125, which reads
        // as 357.1875.
        Play("touch 0 moved 10 500", "frames 1");
        Assert.Equal(90 - 990 * 180f / 1920 + 360, Look.y, 3);
        Play("touch 0 ended 10 500", "frames 1");

        Vector3 turned = Look;
        Transform stick = GameObject.Find("JoystickZone").transform;
        // A finger that begins at 200, 200 takes the joystick, which follows it to x 300. Its
        // later moves across the screen never turn the view, and lifting it puts the stick back at
        // x 0.
        Play("touch 1 began 200 200", "frames 1", "touch 1 moved 300 300", "frames 1");
        Assert.Equal(300, stick.position.x);
        Play("touch 1 moved 1000 500", "frames 1", "touch 1 moved 1400 300", "frames 1", "touch 1 ended 200 200", "frames 1");
        Assert.Equal(turned, Look);
        Assert.Equal(0, stick.position.x);

        // Lifted in an aim zone, the stick's finger still lets it go; a drag finger lifted outside
        // the aim zones, or cancelled, lets the next drag turn.
        Play("touch 2 began 200 200", "frames 1", "touch 2 moved 300 300", "frames 1", "touch 2 moved 1000 500", "frames 1", "touch 2 ended 1000 500", "frames 1");
        Assert.Equal(0, stick.position.x);
        Play("touch 3 began 1000 500", "frames 1", "touch 3 moved 200 200", "frames 1", "touch 3 ended 200 200", "frames 1");
        Play("touch 4 began 1000 500", "frames 1", "touch 4 canceled 1000 500", "frames 1");
        Drag(1000, 500, 1500, 500);
        Assert.NotEqual(turned, Look);
    }

    [Fact]
    public void PistolHitsCountOnTheSliderUntilTheKillScoresAndBringsTheNextEnemy()
    {
        EnemyController enemy = Enemy("Enemy1");
        Play("press fireDown");
        // fireDown holds the trigger, and the slider shows each hit. Last hit is flagged at two,
        // then currentHits jumps from 2 to -1 on the kill.
        Until(() => enemy.currentHits == 1);
        Assert.True(enemy.mSlider.gameObject.activeSelf);
        Assert.Equal(1, enemy.mSlider.value);
        Assert.False(Global.isLastHit);
        Until(() => enemy.currentHits == 2);
        Assert.Equal(2, enemy.mSlider.value);
        Assert.True(Global.isLastHit);
        Until(() => enemy.currentHits == -1);
        Assert.False(enemy.mSlider.gameObject.activeSelf);
        // A kill plays one of the first three enemy clips, which the level hands out in turn.
        Assert.Contains(Playing(enemy), Level.enemyClips.Take(3));
        Play("press fireUp");
        // !enemy uses the stub's bool operator, which turns false once the destroy takes effect.
        // One more frame lets the HUD show 100 points and brings in Enemy2.
        Until(() => !enemy);
        Play("frames 1");
        Assert.Equal("100", Hud.scoreText.text);
        Assert.NotNull(GameObject.Find("Enemy2"));
    }

    [Fact]
    public void AHitOnTheHeadKillsAtOnce()
    {
        EnemyController enemy = Enemy("Enemy1");
        // A 74-pixel drag lower in y tilts the aim up from the body onto the head.
        Drag(1000, 500, 1000, 426);
        Play("press fireDown");
        enemy.mSlider = null;
        // The first change to currentHits goes straight to -1, with no count of 1 in between.
        Until(() => enemy.currentHits != 0);
        Assert.Equal(-1, enemy.currentHits);
    }

    [Fact]
    public void MachineGunKillsCompleteTheLevelWithDeathClipsInTurnAndNextLoadsLevelTwo()
    {
        var clips = new List<string>();
        // weapon2 is the machine gun, and the 30 frames let the put-away clip finish before
        // firing. Each enemy then gets at most 100 frames of fire to die.
        Play("press weapon2Script", "frames 30", "press fireDown");
        foreach (string name in new[] { "Enemy1", "Enemy2" })
        {
            Until(() => GameObject.Find(name));
            EnemyController enemy = Enemy(name);
            Until(() => enemy.currentHits == -1, 100);
            clips.Add(Playing(enemy));
        }
        Until(() => Global.levelComp);
        Play("frames 1");
        // On completion the controls and the crosshair go at once.
        Assert.False(Player.controller.activeSelf);
        Assert.Equal("none", Crosshair);
        // The completion panel is still hidden 96 frames after completion but shown by 106.
        Play("frames 95");
        Assert.False(Hud.levelComp.activeSelf);
        Play("frames 10");
        Assert.True(Hud.levelComp.activeSelf);

        // Next shows an interstitial ad and loads level two, whose first enemy is again named
        // Enemy1.
        Play("press nextBtnScript");
        Assert.Contains("ad: interstitial", output.ToString());
        EnemyController next = Enemy("Enemy1");
        Assert.IsType<EnemyController>(next);
        next.mSlider = null;
        Play("press fireDown");
        Until(() => next.currentHits == -1, 100);
        clips.Add(Playing(next));
        // The three death clips must follow the list in turn from wherever the first kill started,
        // wrapping after the third, even across the level load: a start at index 2 gives 2, 0, 1.
        int first = Array.IndexOf(Level.enemyClips, clips[0]);
        Assert.Equal(Enumerable.Range(first, 3).Select(i => Level.enemyClips[i % 3]), clips);
    }

    [Fact]
    public void RocketsDestroyTheGateNotTheTowerAndNoneIsFiredOnceTheyRunOut()
    {
        // Sound is turned on in PlayerPrefs before the shots, because the last line of the test
        // reads the printed sounds.
        PlayerPrefs.SetString("Sound", "True");
        Play("press weapon3Script", "frames 30");
        Assert.True(Guns.RL.activeSelf);
        // A 960-pixel drag left turns 90 degrees toward the gate. Two quick fireDown presses spend
        // only one rocket, leaving counterRL at 1.
        Drag(1900, 500, 940, 500);
        Play("press fireDown", "press fireDown");
        Assert.Equal(1, Player.counterRL);
        Assert.Equal(1, Player.rlGunBurst);
        Play("frames 70");
        Assert.Null(GameObject.Find("Military_gate1"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));

        // A further 90-degree turn aims at the tower; that rocket spends the last one, yet the
        // tower still stands.
        Drag(1900, 500, 940, 500);
        Play("press fireDown", "frames 120");
        Assert.Equal(0, Player.counterRL);
        Assert.NotNull(GameObject.Find("Tower"));
        // With no rockets left, fireDown spawns none, and the last sound printed is the empty one.
        Play("press fireDown", "frames 1");
        Assert.Null(GameObject.Find("rlRocket(Clone)"));
        Assert.EndsWith("sound: empty", output.ToString().Split('\n').Where(l => l.StartsWith("sound")).Last().Trim());
    }

    [Fact]
    public void ReloadRefillsTheGunAndAMachineGunReloadLocksAim()
    {
        PlayerPrefs.SetString("Sound", "True");
        // Reloading the machine gun plays Reload and the reload sound, leaving the burst at 30 and
        // countReload at 60.
        Play("press weapon2Script", "frames 30", "press ReloadWeapon");
        Assert.True(Guns.GunMachine.GetComponent<Animation>().IsPlaying("Reload"));
        Assert.Contains("sound: reload", output.ToString());
        Assert.Equal(30, Player.playerGunBurst);
        Assert.Equal(60, Player.countReload);
        // Aiming is still off after presses at the reload's start and 125 frames in, while a press
        // 50 frames later turns it on.
        Play("press aimBtnScript", "frames 125", "press aimBtnScript");
        Assert.False(PlayerRotation.isSnipper);
        Play("frames 50", "press aimBtnScript");
        Assert.True(PlayerRotation.isSnipper);

        // Emptying the pistol's burst by hand lets its reload be checked. After 60 frames for the
        // swap, TTReload plays and the burst is back at 8.
        Player.DplayerGunBurst = 0;
        Play("press weapon1Script", "frames 60", "press ReloadWeapon");
        Assert.True(Guns.GunTT.GetComponent<Animation>().IsPlaying("TTReload"));
        Assert.Equal(8, Player.DplayerGunBurst);
    }

    [Fact]
    public void AimShowsTheZoomSliderThatSetsTheFieldOfViewAndStopsTouchLook()
    {
        Camera cam = Player.GetComponent<Camera>();
        // "slider 35" sets the zoom slider, whose value becomes the field of view. While the
        // pointer is over the slider, drags do not turn the view.
        Play("frames 30", "press aimBtnScript", "frames 1", "slider 35");
        Assert.True(Player.zoomSlider.gameObject.activeSelf);
        Assert.Equal(35, cam.fieldOfView);
        Play("press onPointerEnterInSlider");
        Vector3 look = Look;
        Drag(1000, 500, 1500, 500);
        Assert.Equal(look, Look);
        Play("press onPointerEixtInSlider");
        Drag(1000, 500, 1500, 500);
        Assert.NotEqual(look, Look);

        // Leaving aim restores a field of view of 60 by the next frame, but the slider hides only
        // 30 frames later.
        Play("press aimBtnScript", "frames 1");
        Assert.Equal(60, cam.fieldOfView);
        Assert.True(Player.zoomSlider.gameObject.activeSelf);
        Play("frames 30");
        Assert.False(Player.zoomSlider.gameObject.activeSelf);
    }

    [Fact]
    public void WeaponDialogChoosesTheGunShownAfterThePutAwayClip()
    {
        // The dialog plays its in-state and hides the controls. Picking a gun brings the controls
        // back at once, but the old gun stays for 30 frames of put-away clip before the new one
        // shows and is saved as SelectedGun.
        Play("press weaponBtnScript");
        Assert.Equal("weapon_dialog_in", Player.weaponAnimator.state);
        Assert.False(Player.controller.activeSelf);
        Play("press weapon2Script");
        Assert.True(Player.controller.activeSelf);
        Assert.True(Guns.GunTT.activeSelf);
        Play("frames 30");
        Assert.False(Guns.GunTT.activeSelf);
        Assert.True(Guns.GunMachine.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedGun"));
    }

    [Fact]
    public void ALockedGunOpensTheBuyDialogAndOnlyAPaidPurchaseUnlocksIt()
    {
        // A locked gun opens the buy dialog and stops game time: Time.time does not change over 10
        // frames, and No sets the time scale back to 1.
        Play("press weapon4Script");
        float frozen = Time.time;
        Play("frames 10");
        Assert.Equal(frozen, Time.time);
        Assert.True(Player.buyDialog.activeSelf);
        Assert.Equal("mp5k", Player.gunName.text);
        Play("press noBtn");
        Assert.False(Player.buyDialog.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // An unpaid Buy leaves the gun locked, so choosing it again reopens the dialog with its
        // name.
        Play("press weapon5Script", "press yesBtn", "press weapon5Script");
        Assert.Contains("store: gun2 not paid", output.ToString());
        Assert.True(Player.buyDialog.activeSelf);
        Assert.Equal("UMP", Player.gunName.text);
        // paying is static, and tests run one at a time in one process, so the finally resets it
        // for later tests even if a step throws.
        BillingService.paying = true;
        try { Play("press yesBtn", "press weapon5Script"); }
        finally { BillingService.paying = false; }
        Assert.Equal("yes", PlayerPrefs.GetString("Gun2"));
        Assert.True(Guns.bazokaGun.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("SelectedGun"));
    }

    [Fact]
    public void PauseFreezesTheGameUntilResumeAndIsRefusedAtZeroHealth()
    {
        // Pausing freezes Time.time, shows the pause panel, hides the controls and shows a video
        // ad. After resume, time moves again from the next frame.
        Play("press pauseBtnScript");
        float paused = Time.time;
        Play("frames 10");
        Assert.Equal(paused, Time.time);
        Assert.True(Hud.pauseGame.activeSelf);
        Assert.False(Player.controller.activeSelf);
        Assert.Contains("ad: video", output.ToString());
        Play("press resumeBtnScript", "frames 1");
        Assert.True(Time.time > paused);
        Assert.False(Hud.pauseGame.activeSelf);
        Assert.True(Player.controller.activeSelf);

        // Escape also pauses. Once health is 0, neither the button nor Escape pauses.
        Play("key Escape", "frames 1");
        Assert.True(Hud.pauseGame.activeSelf);
        Play("press resumeBtnScript");
        Global.currentHealth = 0;
        Play("press pauseBtnScript", "key Escape", "frames 1");
        Assert.False(Global.isPause);
    }

    [Fact]
    public void RetryReloadsTheLevelFreshAndMenuAndReplayLoadTheMainMenu()
    {
        // Firing until the first kill scores 100 also leaves time for the player to take damage,
        // which the health check relies on.
        Play("press fireDown");
        Until(() => Hud.scoreText.text == "100");
        Assert.True(Global.currentHealth < 500);
        Play("press retryBtnScript", "frames 1");
        Assert.Equal("Health:100%", Player.healthText.text);
        Assert.Equal("0", Hud.scoreText.text);
        Assert.Equal(0, Enemy("Enemy1").currentHits);

        // The menu button leaves the level, so no player is found, and an interstitial ad is
        // shown.
        Play("press menuBtnScript");
        Assert.Null(Player);
        Assert.Contains("ad: interstitial", output.ToString());
        Program.Start();
        Play("frames 1", "press replayBtnScirpt");
        Assert.Null(Player);
        // Split gives one more piece than there are matches, so this counts two level-0 loads: one
        // from the menu button and one from replay after the fresh start.
        Assert.Equal(2, output.ToString().Split("load level 0").Length - 1);
    }

    [Fact]
    public void EnemyFireKillsThePlayerAndTheBestScoreIsKept()
    {
        // The player dies without beating the stored best of 300, so it stays.
        PlayerPrefs.SetInt("Score", 300);
        Until(() => Global.isFailed);
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
        Assert.True(Hud.playerBody.GetComponent<Animation>().IsPlaying("Daying_on_belt"));
        Assert.DoesNotContain(new[] { Guns.GunTT, Guns.GunMachine, Guns.RL }, g => g.activeSelf);
        Assert.False(Hud.levelFailed.activeSelf);
        // The failed panel comes only after 180 more frames, with time stopped, the crosshair gone
        // and a video ad shown.
        Play("frames 180");
        Assert.True(Hud.levelFailed.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("none", Crosshair);
        Assert.Contains("ad: video", output.ToString());
    }

    [Fact]
    public void AHitEnemyWalksItsPathUntilItLeavesTheTriggerThenFires()
    {
        // Two frames of fire land one hit. The hit enemy walks while Global.isMove holds; after it
        // leaves the trigger it stops near x 8.7, plays Fire_standing and stays put over the next
        // 50 frames.
        EnemyController enemy = Enemy("Enemy1");
        Play("press fireDown", "frames 2", "press fireUp");
        Assert.Equal(1, enemy.currentHits);
        Until(() => !Global.isMove);
        Assert.Equal("Fire_standing", Playing(enemy));
        float x = enemy.transform.position.x;
        Assert.InRange(x, 8.6f, 8.8f);
        Play("frames 50");
        Assert.Equal(x, enemy.transform.position.x);
    }
}
