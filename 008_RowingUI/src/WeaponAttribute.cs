/// <summary>
/// The older prepare flow's WeaponAttribute record; only its type is used so far (FightValueControl).
/// </summary>
public class WeaponAttribute
{
}
