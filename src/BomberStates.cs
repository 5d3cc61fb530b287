/// <summary>
/// Bomber states follow the archer's order, so each BM_ value has the matching AS_ value's number.
/// </summary>
public enum BomberStates
{
	BM_Idle,
	BM_Run,
	BM_Crouch,
	BM_GetUp,
	BM_Shoot,
	BM_Flinch,
	BM_FlinchWhileRun,
	BM_Dead
}
