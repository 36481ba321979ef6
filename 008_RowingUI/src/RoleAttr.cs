/// <summary>
/// The older prepare flow's RoleAttr record; only its type is used so far (FightValueControl).
/// </summary>
public class RoleAttr
{
}
