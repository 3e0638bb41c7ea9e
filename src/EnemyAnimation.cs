/// <summary>
/// The level-1 enemy, which AS_BulletHiter looks up on level 1; it behaves as EnemyController.
/// </summary>
public class EnemyAnimation : EnemyController
{
}
