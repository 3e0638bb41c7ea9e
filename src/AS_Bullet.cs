using UnityEngine;

/// <summary>
/// A bullet: casts its ray forward once and hands a hit to the AS_BulletHiter of what it hit.
/// </summary>
public class AS_Bullet : MonoBehaviour
{
    void Start()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit))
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
