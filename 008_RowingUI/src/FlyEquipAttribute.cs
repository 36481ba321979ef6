/// <summary>
/// The older prepare flow's FlyEquipAttribute record; only its type is used so far (FightValueControl).
/// </summary>
public class FlyEquipAttribute
{
}
