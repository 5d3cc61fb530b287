/// <summary>
/// Axeman states are the archer's without crouch and get-up, so AX_Dead is 5.
/// </summary>
public enum AxemenStates
{
	AX_Idle,
	AX_Run,
	AX_Shoot,
	AX_Flinch,
	AX_FlinchWhileRun,
	AX_Dead
}
