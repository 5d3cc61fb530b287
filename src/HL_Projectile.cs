using UnityEngine;

/// <summary>
/// A thrown weapon held in an enemy's hand (a bomb or a spear). LaunchProjectileToward sends a flying copy, carrying
/// LL_Projectile and a rigidbody, in an arc that lands on the target; the held one is then destroyed by the thrower.
/// </summary>
public class HL_Projectile : MonoBehaviour
{
	public float m_FlightTime = 1.2f;

	public void LaunchProjectileToward(GameObject target)
	{
		GameObject flying = Instantiate(gameObject, transform.position, transform.rotation) as GameObject;
		flying.name = gameObject.name;
		Destroy(flying.GetComponent<HL_Projectile>());
		if (flying.GetComponent<LL_Projectile>() == null)
		{
			flying.AddComponent<LL_Projectile>();
		}
		Rigidbody body = flying.GetComponent<Rigidbody>();
		if (body == null)
		{
			body = flying.AddComponent<Rigidbody>();
		}
		body.isKinematic = false;
		body.useGravity = true;
		Vector3 toTarget = target.transform.position - transform.position;
		body.velocity = toTarget / m_FlightTime - Physics.gravity * m_FlightTime / 2f;
	}
}
