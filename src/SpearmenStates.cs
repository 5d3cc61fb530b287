/// <summary>
/// A spearman's eight states, from idle through shooting and flinching to dead.
/// </summary>
public enum SpearmenStates
{
	SP_Idle,
	SP_Run,
	SP_Crouch,
	SP_GetUp,
	SP_Shoot,
	SP_Flinch,
	SP_FlinchWhileRun,
	SP_Dead
}
