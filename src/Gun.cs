using UnityEngine;

/// <summary>
/// The pistol or the machine gun: each shot puts a copy of its bullet at the main camera, facing
/// where the camera faces.
/// </summary>
public class Gun : MonoBehaviour
{
    public GameObject bullet;       // holds an AS_Bullet
    public float rateOfFire = 0.1f; // seconds between shots
    float nextShot;

    // Called every frame while fire is held; fires at most once per rateOfFire.
    public void Shoot()
    {
        if (Time.time < nextShot)
            return;
        nextShot = Time.time + rateOfFire;
        Transform cam = Camera.main.transform;
        Instantiate(bullet, cam.position, cam.rotation);
    }
}
