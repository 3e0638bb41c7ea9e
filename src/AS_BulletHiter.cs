/*
 * Handles a bullet striking an enemy collider: it spawns a short fire effect, advances that
 * enemy's hit counter and health slider, and on the killing hit plays a death clip and strips its
 * physics. Level 1 reads the counter from EnemyAnimation, and every other level reads it from
 * EnemyController; both branches follow the same steps. The death clip rotates through three
 * choices via deathCount, which is static, so the rotation is shared by all instances. Start
 * caches the "Level"-tagged object that OnDestroy later reveals a child of.
 */
using UnityEngine;
using System.Collections;

public class AS_BulletHiter : MonoBehaviour
{
	public GameObject ParticleHit;	        // Giving hit particle effect

    public GameObject prefebFireEffect;	    // Giving fire effect particle
	public GameObject prefebMetal;			// Giving metal effect particle
	public GameObject prefebWood;			// Giving wood effect particle
	public GameObject prefebTerrain;		// Giving terrain effect particle
	public GameObject prefabExplosion;	    // Giving expload effect particle
	private Camera mCam;	// master camera
	public GameObject RootObject;      // Game object reference
    static int deathCount = 0;  // kills so far; picks the death clip
	RaycastHit mHit;
    int enemyCount;
    /// <summary>
    /// Looked up once in Start; stays null when no object carries the "Level" tag, which OnDestroy
    /// checks for.
    /// </summary>
    GameObject enemies;
    /// <summary>
    /// Set on the first non-lethal hit on level 1, so PathScript.isMove is switched on at most once
    /// per instance.
    /// </summary>
    bool once; // allow once
    public GameObject hsSound; // head shot sound

    private void OnDestroy()
    {
        // The Unity null test on enemies skips the activation when the object is missing or
        // already destroyed, and the childCount check makes sure index 1 exists.
        Global.totEnemy++;
        if (enemies && enemies.transform.childCount > 1)
        {
            enemies.transform.GetChild(1).gameObject.SetActive(true);
        }
    }


    // This method is called once commanded
    void Start()
	{
        enemies = GameObject.FindGameObjectWithTag("Level");
    }

	// Called when current bullet hits something.
	public virtual void OnHit (RaycastHit hit, AS_Bullet bullet)
	{
        Global.isShoot = true;
        // Reset the time scale.
        Time.timeScale = 1f;

        // Only colliders with these four tags react, and any other tag leaves the hit with no
        // effect here.
        if (hit.collider.tag == "Enemy2" || hit.collider.tag == "TankEnemy" || hit.collider.tag == "Enemy1" || hit.collider.tag == "head")
        {
            GameObject go = Instantiate(prefebFireEffect, hit.point, this.transform.rotation) as GameObject;
            // The effect copy removes itself after a quarter second.
            Destroy(go, 0.25f);

            if (Global.currentLevel != 1)
            {
                EnemyController ec = hit.collider.gameObject.GetComponentInParent<EnemyController>();
                float totHit = ec.totHit;

                // A currentHits value of -1 marks an enemy already killed, so its slider is not
                // shown again.
                if (ec.mSlider != null && ec.currentHits > -1)
                {
                    ec.mSlider.gameObject.SetActive(true);
                    ec.mSlider.value = ec.currentHits + 1;
                }
                // The slider shows the count with this hit, e.g. with totHit 3 it reads 1 then 2
                // while hits 1 and 2 land.
                ec.currentHits++;

                // With totHit 3, hits take currentHits 0 to 1 and then 1 to 2, and 2 equals 3 - 1,
                // so the flag is raised on the hit just before the lethal one.
                if (ec.currentHits == (totHit - 1))
                {
                    Global.isLastHit = true;
                }

                // A collider named "head" kills at once, whatever the count, while any other
                // collider must reach totHit.
                if (ec.currentHits >= totHit || hit.collider.gameObject.name.Equals("head"))
                {
                    if (ec.mSlider != null)
                        ec.mSlider.gameObject.SetActive(false);
                    // deathCount % 3 picks the clip: 0 gives knocked backward at 0.3 speed, 1
                    // gives dying on belt, and 2 gives dying on back, so kills 0, 1, 2, 3 use
                    // clips A, B, C, A. The parent is destroyed 1.8 s or 2.5 s later so the clip
                    // has time to play.
                    if (deathCount % 3 == 0)
                    {
                        hit.collider.gameObject.GetComponentInParent<Animation>()["Die_knocked_backward"].speed = 0.3f;
                        hit.collider.gameObject.GetComponentInParent<Animation>()["Die_knocked_backward"].layer = 2;
                        hit.collider.gameObject.GetComponentInParent<Animation>().Play("Die_knocked_backward");
                        Destroy(hit.collider.gameObject.transform.parent.gameObject, 1.8f);
                    }
                    else if (deathCount % 3 == 1)
                    {
                        hit.collider.gameObject.GetComponentInParent<Animation>()["Daying_on_belt"].speed = 1f;
                        hit.collider.gameObject.GetComponentInParent<Animation>()["Daying_on_belt"].layer = 2;
                        hit.collider.gameObject.GetComponentInParent<Animation>().Play("Daying_on_belt");
                        Destroy(hit.collider.gameObject.transform.parent.gameObject, 2.5f);
                    }
                    else
                    {
                        hit.collider.gameObject.GetComponentInParent<Animation>()["MG_Die_on_back"].speed = 0.65f;
                        hit.collider.gameObject.GetComponentInParent<Animation>()["MG_Die_on_back"].layer = 2;
                        hit.collider.gameObject.GetComponentInParent<Animation>().Play("MG_Die_on_back");
                        Destroy(hit.collider.gameObject.transform.parent.gameObject, 1.8f);
                    }
                    deathCount++;
                    // Removing the rigidbody and then the collider stops the body from falling
                    // under physics and from taking further hits.
                    Destroy(hit.collider.GetComponentInParent<Rigidbody>());
                    Destroy(hit.collider);

                    hsSound.GetComponent<AudioSource>().Play();
                    // Marks the enemy dead for the slider check above.
                    ec.currentHits = -1;
                }
                else
                {
                    // A non-lethal hit plays the hit reaction on layer 3, above the layer-2 death
                    // clips, so it takes precedence over them.
                    hit.collider.gameObject.GetComponentInParent<Animation>()["MG_Die_on_belt"].layer = 3;
                    hit.collider.gameObject.GetComponentInParent<Animation>().Play("MG_Die_on_belt");
                }
            }
            else
            {
                EnemyAnimation ec = hit.collider.gameObject.GetComponentInParent<EnemyAnimation>();
                float totHit = ec.totHit;

                if (ec.mSlider != null && ec.currentHits > -1)
                {
                    ec.mSlider.gameObject.SetActive(true);
                    ec.mSlider.value = ec.currentHits + 1;
                }
                ec.currentHits++;

                if (ec.currentHits == (totHit - 1))
                {
                    Global.isLastHit = true;
                }

                if (ec.currentHits >= totHit || hit.collider.gameObject.name.Equals("head"))
                {
                    if (ec.mSlider != null)
                        ec.mSlider.gameObject.SetActive(false);
                    if (deathCount % 3 == 0)
                    {
                        hit.collider.gameObject.GetComponentInParent<Animation>()["Die_knocked_backward"].speed = 0.3f;
                        hit.collider.gameObject.GetComponentInParent<Animation>()["Die_knocked_backward"].layer = 2;
                        hit.collider.gameObject.GetComponentInParent<Animation>().Play("Die_knocked_backward");
                        Destroy(hit.collider.gameObject.transform.parent.gameObject, 1.8f);
                    }
                    else if (deathCount % 3 == 1)
                    {
                        hit.collider.gameObject.GetComponentInParent<Animation>()["Daying_on_belt"].speed = 1f;
                        hit.collider.gameObject.GetComponentInParent<Animation>()["Daying_on_belt"].layer = 2;
                        hit.collider.gameObject.GetComponentInParent<Animation>().Play("Daying_on_belt");
                        Destroy(hit.collider.gameObject.transform.parent.gameObject, 2.5f);
                    }
                    else
                    {
                        hit.collider.gameObject.GetComponentInParent<Animation>()["MG_Die_on_back"].speed = 0.65f;
                        hit.collider.gameObject.GetComponentInParent<Animation>()["MG_Die_on_back"].layer = 2;
                        hit.collider.gameObject.GetComponentInParent<Animation>().Play("MG_Die_on_back");
                        Destroy(hit.collider.gameObject.transform.parent.gameObject, 1.8f);
                    }

                    deathCount++;
                    Destroy(hit.collider.GetComponentInParent<Rigidbody>());
                    hsSound.GetComponent<AudioSource>().Play();
                    Destroy(hit.collider);

                    ec.currentHits = -1;
                }
                else
                {
                    // The PathScript is looked up on this bullet hitter's own object, not on the
                    // enemy that was hit.
                    if (!once)
                    {
                        // taking PathScript script reference, if it has 
                        // then move along the path
                        PathScript pathScript = GetComponent<PathScript>();
                        if (pathScript)
                        {
                            pathScript.isMove = true;
                        }
                        once = true;
                    }
                    hit.collider.gameObject.GetComponentInParent<Animation>()["MG_Die_on_belt"].layer = 3;
                    hit.collider.gameObject.GetComponentInParent<Animation>().Play("MG_Die_on_belt");
                }

            }

        }
    }
    IEnumerator disableFire(float time)
    {
        yield return new WaitForSeconds(time);
        Global.isEnemyAnimate = false;
    }

    IEnumerator disableCamera()
    {
        yield return new WaitForSeconds(1.7f);
        Global.isLastHit = false;
        Global.fireAllow = true;
        mCam.enabled = false;
    }
}
