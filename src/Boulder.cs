using UnityEngine;

public class Boulder : MonoBehaviour {
	
	public Rigidbody m_Projectile;
	public float m_DefaultPitch = 2.0f;
	public GameObject m_BoudlerDebris;
	
	private Vector3 m_StartingVelocity;
	private Vector3 m_PrevPosition;
	
	private bool m_fromPlayer ;
	
	Vector3 GetTrajectoryPoint(Vector3 startingPosition, Vector3 initialVelocity, float timestep, float lob, Vector3 gravity){
	    //timestep = [0..n-1], the point we want to calculate in the sequence 
	    float physicsTimeStep = Time.fixedDeltaTime; 
	    // The acceleration or movement vector per timestep 
	    Vector3  stepAcceleration = (initialVelocity * physicsTimeStep); 
	    // The gravity impulse vector per timestep 
	    Vector3 stepGravity = (gravity * physicsTimeStep * physicsTimeStep); 
	    // Based on a simple quadratic equation s = s0 + ut + 1/2 (t+1)gt where 
	    //  s  is the final position 
	    //  s0 is the starting position 
	    //  u  is the initial velocity 
	    //  t  is the time step
	    //  g  is gravity 
	    // Note: We use (t+1) because we want the total movement not just the gravity factor  
	    return startingPosition + 
	            (timestep * stepAcceleration) + 
	            ((timestep*timestep+timestep) * stepGravity / 2.0f); 
	}
	
	 
	
	/// <summary>
	/// Inverse of GetTrajectoryPoint: finds the launch velocity that reaches targetPosition after
	/// lob seconds of physics steps.
	/// </summary>
	Vector3 GetTrajectoryVelocity(Vector3 startingPosition, Vector3 targetPosition, float lob, Vector3 gravity)
	{
	    // Solve the reverse-quadratic motion equation for the initial velocity
	    //  lob = Length of Boost (1.0 = 100% use of the initial velocity boost through the entire trip)
	 
		float physicsTimeStep = Time.fixedDeltaTime; 
		// How many timesteps does the lob burn take place 
		float lobTimesteps = Mathf.Ceil(1.0f/physicsTimeStep); 
		// Flight length in physics steps; e.g. fixedDeltaTime 0.02 gives 50 steps per lob unit, so
		// the default pitch 2.0 means 100 steps.
		float flob = lob*lobTimesteps; 
		 
		// Given s = s0 + ut + 1/2 (t+1)gt (where s0 is start, s is target, u is initial velocity, g is gravity and t is time in steps ignoring burn, and t+1 the number of steps including gravity - see GetTrajectoryPoint) 
		// Solve for u, where t is the length of the burn time 
		//  u = (s - 1/2 (t+1)gt) / t 
		//  u = (s - 1/2 (t^2+t)g) / t       
	     
		// S = ut + 1/2 (t+1)at 
		// U = (S - 1/2 (t+1)at)/t 
		// U = S/t - 1/2 (t+1) at/t 
		Vector3 acceleration = physicsTimeStep * physicsTimeStep * gravity;
		// Per-step displacement u = (target - start - (n²+n)·g·dt²/2) / n, the same quadratic
		// GetTrajectoryPoint uses, solved for u.
		Vector3 result = ((startingPosition + (flob*flob+flob) * acceleration / 2.0f) - targetPosition) * -1.0f / flob; 
		// Converts displacement per step into units per second.
		result /= physicsTimeStep;
		 
		return result; 
	}
	
	void FireProjectile()
	{
		transform.position = gameObject.transform.position;
		transform.rotation = gameObject.transform.rotation;


		// Catapult_AI reads m_FromPlayer on this component to decide whether a hit damages it, so
		// set it right after adding.
		gameObject.AddComponent<LL_Boulder>();
		gameObject.GetComponent<LL_Boulder>().m_FromPlayer = GetPlayerOwned();
		gameObject.GetComponent<LL_Boulder>().m_boulderDebris = m_BoudlerDebris;
		
		rigidbody.useGravity = true;
		// An impulse changes velocity by force divided by mass, so the body gets exactly the
		// computed velocity only at mass 1.
		rigidbody.AddForce(m_StartingVelocity, ForceMode.Impulse);
		rigidbody.AddTorque((m_StartingVelocity)*100);
	}
	
	public void LaunchProjectileToward(GameObject gameObject)
	{
		m_StartingVelocity = GetTrajectoryVelocity(this.gameObject.transform.position, gameObject.transform.position, m_DefaultPitch, Physics.gravity);
		FireProjectile();
	}
	
	public void LaunchProjectileToward(GameObject gameObject, float trajectoryPitch)
	{
		m_StartingVelocity = GetTrajectoryVelocity(this.gameObject.transform.position, gameObject.transform.position, trajectoryPitch, Physics.gravity);
		FireProjectile();
	}
	
	public void LaunchProjectileToward(Vector3 pos)
	{
		m_StartingVelocity = GetTrajectoryVelocity(this.gameObject.transform.position, pos, m_DefaultPitch, Physics.gravity);
		FireProjectile();
	}
	
	private int _state;
	private Vector3 _markerPos;
	
	void Update()
	{
		if (GameStateManager.GetInstance().IsGamePaused ())
		{
			return;	
		}
		// States: 0 ready, 1 launch requested, 2 launched. Catapult throws only at 0, and only
		// ResetState returns to 0.
		if ( _state == 1 )
		{
			// The launch waits for Update, so it uses the latest SetTargetLoc position on the
			// first unpaused frame after Fly.
			LaunchProjectileToward(_markerPos);
			_state = 2;
		}
	}
	
	/// <summary>
	/// Fly, SetTargetLoc and SetPlayerOwned are reached through SendMessage by name; renaming them
	/// silently breaks Catapult.
	/// </summary>
	void Fly()
	{
		_state = 1;	
	}
	
	void SetTargetLoc(Vector3 pos)
	{
		_markerPos = pos;
	}
	
	public int GetState()
	{
		return _state;	
	}
	
	public void ResetState()
	{
		_state = 0;	
	}
	
	private void SetPlayerOwned()
	{
		m_fromPlayer = true;	
	}
	
	public bool GetPlayerOwned()
	{
		return m_fromPlayer;	
	}
	
}
