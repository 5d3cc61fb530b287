/*
 * Abstract base declaring the pose and reaction actions every concrete unit must implement, from
 * standing up to dying.
 */
using UnityEngine;

public abstract class AIBehaviours
{
	public abstract void StandUp();
	public abstract void Crouch();
	public abstract void Run();
	public abstract void Shoot();
	public abstract void GetUp();
	
	public abstract void FlinchWhileRun();
	public abstract void Flinch();
	public abstract void Dead();
}
