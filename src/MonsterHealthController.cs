/// <summary>
/// Health display of the old wizard; each hit lowers the slider by the damage taken.
/// </summary>
public class MonsterHealthController : MonsterHealthBar
{
    public void deductHealth(float damage) {
        SetHealth(slider.value - damage);
    }
}
