using UnityEngine;

/// <summary>
/// The player: the gun models that PlayerRotation switches, and its health.
/// </summary>
public class PlayerProperties : MonoBehaviour
{
    public GameObject GunTT, GunTTParent, GunMachine, RL, rocketGun, bazokaGun;

    // The player has one health, kept in Global.
    public float playerHealth
    {
        get { return Global.currentHealth; }
    }
}
