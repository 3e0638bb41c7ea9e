using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An enemy: the hits it takes (counted by AS_BulletHiter) and its fire at the player.
/// </summary>
public class EnemyController : MonoBehaviour
{
    public int totHit = 3;          // hits that kill
    public int currentHits = 0;     // -1 once killed
    public Slider mSlider;          // shows the hits taken
    public float fireInterval = 1f; // seconds between shots at the player
    public float damage = 25f;      // health each shot takes
    float nextFire;

    void Start()
    {
        nextFire = Time.time + fireInterval;
    }

    void Update()
    {
        // Fires while alive and the player lives.
        if (currentHits > -1 && Global.currentHealth > 0 && Time.time >= nextFire)
        {
            nextFire = Time.time + fireInterval;
            Global.currentHealth -= damage;
        }
    }
}
