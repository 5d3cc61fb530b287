/// <summary>
/// eDT_Min is set to 0, so eDT_ArrowDamage is 1 and eDT_CatapultDamage is 5.
/// </summary>
public enum DamageType
{
	eDT_Min = 0,
	eDT_ArrowDamage,
	eDT_AxeDamage,
	eDT_SpearDamage,
	eDT_BombDamage,
	eDT_CatapultDamage
}
