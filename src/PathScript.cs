using UnityEngine;

/// <summary>
/// Walks its object along its waypoints once isMove is set, while Global.isMove allows it.
/// </summary>
public class PathScript : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 1f;
    public bool isMove = false;    // set by AS_BulletHiter on the first hit
    int next;

    void Update()
    {
        if (!isMove || !Global.isMove || next >= waypoints.Length)
            return;
        Vector3 target = waypoints[next].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if ((target - transform.position).magnitude == 0)
            next++;
    }
}
