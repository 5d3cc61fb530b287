/// <summary>
/// Four enemy kinds, then their armored versions in the same order, so each armored value is its
/// plain value plus 4.
/// </summary>
public enum AITypes
{
	AIT_Archer,
	AIT_Axemen,
	AIT_Bombers,
	AIT_Spearmen,
	AIT_ArcherArmored,
	AIT_AxemenArmored,
	AIT_BombersArmored,
	AIT_SpearmenArmored
}
