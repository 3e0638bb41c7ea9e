using UnityEngine;

/// <summary>
/// The game's shared state, read and written by the game's scripts.
/// </summary>
public class Global
{
    public static bool isFailed, isPause, isDialog, levelComp, isPlayerDead;
    public static bool isFire, isShoot, isHit, isPointed, isLastHit, isHeadShoot, isBulletHit, isEnemyAnimate, fireAllow;
    public static bool isTouch, isAllow, isMove;
    public static Vector3 hitPoint;
    public static int ForceShoot, walkState, checkPoint, selGun, totEnemy;
    public static int currentLevel = 1;
    public static float currentHealth;      // 500 is full health
    public static GameObject gunHitPoint;   // the gun shown, set by PlayerRotation.changeWeapon

    static Global()
    {
        loadDefaultValue();
    }

    // Puts the per-level state back to its start values; the level counter is kept.
    public static void loadDefaultValue()
    {
        currentHealth = 500;
        isFailed = isPause = isDialog = levelComp = isPlayerDead = false;
        isFire = isShoot = isHit = isPointed = isLastHit = isHeadShoot = isBulletHit = isEnemyAnimate = isAllow = false;
        isTouch = isMove = fireAllow = true;
        ForceShoot = 500;
        walkState = 0;
    }
}
