/// <summary>
/// Three states numbered in order: DS_Idle 0, DS_Run 1, DS_Attack 2.
/// </summary>
public enum DobermanState
{
	DS_Idle,
	DS_Run,
	DS_Attack
}
