/// <summary>
/// The boss's detect trigger; chasing is true while the player is inside it, as for the crow.
/// </summary>
public class DeathDetectPlayer : CrowDetectPlayer
{
}
