/// <summary>
/// Archer states numbered from AS_Idle at 0 to AS_Dead at 7.
/// </summary>
public enum ArcherStates
{
	AS_Idle,
	AS_Run,
	AS_Crouch,
	AS_GetUp,
	AS_Shoot,
	AS_Flinch,
	AS_FlinchWhileRun,
	AS_Dead
}
