using UnityEngine;

/// <summary>
/// A bullet: casts its ray forward once and hands a hit to the AS_BulletHiter of what it hit.
/// </summary>
public class AS_Bullet : MonoBehaviour
{
    public float range = 1000f;

    void Start()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, range))
        {
            AS_BulletHiter hiter = hit.collider.GetComponentInParent<AS_BulletHiter>();
            if (hiter)
            {
                hiter.OnHit(hit, this);
            }
        }
        Destroy(gameObject);
    }
}
