/*
 * Ages an arrow or bomb on each unpaused frame and removes it once its life passes m_MaxLife, when
 * a 0.1-unit ray along its velocity hits something, or when it falls below y = -2. Objects whose
 * name contains "Bomb" also hurt a player within 10 units when they end by ray or fall. When a
 * Weapon trigger hits one of these, it gives a 100-currency popup, a special event and a particle
 * burst.
 */
using UnityEngine;

public class LL_Projectile : MonoBehaviour 
{
	
	Vector3 m_PrevPosition;

	public ParticleSystem m_BombParticle;
	
    //For bombs
    public float m_MaxLife = 10.0f;
	float m_Life;
    GameObject textObj;
	
    void Update () 
    {
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }

        // The check runs before the increment, so with the default of 10 an object lasts just over
        // 10 seconds of unpaused play.
        if (m_Life <= m_MaxLife)
        {
            //Works for both bombs and arrows
            m_Life += Time.deltaTime;
        }
        else
        {
            Destroy(gameObject);
        }

		this.transform.rotation = Quaternion.LookRotation(-rigidbody.velocity, this.transform.up);

        //Ray Cast from pos of arrow towards direction of arrow
        RaycastHit hit;
        if (Physics.Raycast(transform.position, rigidbody.velocity, out hit, 0.1f))
        {
            Destroy(gameObject);

            // Destroy is deferred, so the name and position are still valid for the damage check.
            if (gameObject.name.Contains("Bomb"))
            {
                DamagePlayer(GameObject.FindWithTag("Player"));
            }
        }

        //Destroy if it has gone out of bounds
        if (transform.position.y < -2.0f)
        {
            Destroy(gameObject);
            if (gameObject.name.Contains("Bomb"))
            {
                DamagePlayer(GameObject.FindWithTag("Player"));
            }
        }
	}

    void DamagePlayer(GameObject player)
    {
        //Set the collision distance
        float cDistance = 10.0f;


        Vector3 pos = transform.position;
        Vector3 vec = player.transform.position - pos;
        // This is the true distance, not a squared one, so 10 means 10 units.
        float playerDistanceFromObj = vec.magnitude;

        if (playerDistanceFromObj < cDistance)
        {
            player.GetComponent<NORVAVOController>().ApplyDamage(DamageType.eDT_BombDamage, this.transform.position);
        }
    }
	
	void OnTriggerEnter(Collider hit)
	{

		// Every Weapon trigger removes the object; only bombs also reward the shot.
		if(hit.gameObject.tag == "Weapon")
		{
            if (gameObject.name.Contains("Bomb"))
            {
				if(textObj == null)
				{
					int currency = 100;
					textObj = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity)as GameObject;
					textObj.GetComponent<EconomyVisual>().text = currency.ToString();
				}
				
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddSpecialEvent(SpecialEventType.eSET_BombShot);
                Instantiate(m_BombParticle, gameObject.transform.position, Quaternion.identity);
			}

            Destroy(gameObject);
        	
			
		}
	}
}
