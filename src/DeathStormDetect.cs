/// <summary>
/// Sits on the storm prefab; true while a Player-tagged collider is inside the storm's trigger.
/// </summary>
public class DeathStormDetect : DeathAttack
{
    public bool playerInDeathStorm => inAttackRange;
}
