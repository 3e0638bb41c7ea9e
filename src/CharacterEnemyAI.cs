using UnityEngine;

/// <summary>
/// Sits on the object tagged Level, under which the level's enemies stand; once none is left the
/// level is complete.
/// </summary>
public class CharacterEnemyAI : MonoBehaviour
{
    public static bool isCheckPointsClear = false;

    void Start()
    {
        isCheckPointsClear = false;
    }

    void Update()
    {
        if (!isCheckPointsClear && transform.childCount == 0)
        {
            isCheckPointsClear = true;
            Global.levelComp = true;
        }
    }
}
