/// <summary>
/// The older prepare flow's PartnerAttribute record; only its type is used so far (FightValueControl).
/// </summary>
public class PartnerAttribute
{
}
