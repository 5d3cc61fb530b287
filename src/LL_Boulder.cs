/*
 * Steers a falling boulder to face away from its velocity and ends it when a short ray along its
 * velocity hits something, when it drops below y = -2, or on certain triggers. DestroyBoulder
 * spawns debris, then branches on the Boulder component's ownership. Player-owned boulders put the
 * player back into aiming and kill nearby AI units and hurt catapults; other boulders damage the
 * player if close. Both cases shake the camera by distance. An explosive arrow hitting a boulder
 * not marked m_FromPlayer shoots it down instead, with a currency popup and a special event.
 */
using UnityEngine;

public class LL_Boulder : MonoBehaviour {

	Vector3 m_PrevPosition;

    public bool m_FromPlayer;

    GameObject textObj;
	public GameObject m_boulderDebris;
	
	// Update is called once per frame
	void Update () {
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }

		// Makes the boulder's forward point opposite its velocity while keeping its current up
		// vector.
		this.transform.rotation = Quaternion.LookRotation(-rigidbody.velocity, this.transform.up);

        Debug.DrawLine(transform.position, transform.position + rigidbody.velocity * 0.15f, Color.red);

        //Ray Cast from pos of boulder towards direction of boulder
        RaycastHit hit;
        // Looks 0.15 units ahead along the velocity, so the boulder ends just before it would
        // reach a collider.
        if (Physics.Raycast(transform.position, rigidbody.velocity, out hit, 0.15f))
        {
            DestroyBoulder();
        }


        //Destroy if it has gone out of bounds
        else if (transform.position.y < -2.0f)
        {
            DestroyBoulder();
        }
	
	}

    void DestroyBoulder()
    {
        GameObject prb = Instantiate(m_boulderDebris, this.transform.position, Quaternion.identity) as GameObject;
		// The debris object removes itself after 4 seconds.
		Destroy(prb, 4);
        
        // Ownership comes from the Boulder component, not from the m_FromPlayer field.
        bool fromPlayer = transform.GetComponent<Boulder>().GetPlayerOwned();
        
        gameObject.GetComponent<Boulder>().ResetState();
        // Unity defers Destroy to the end of the frame, so KillCloseEnemies, DamagePlayer and
        // ShakeCamera below still read the boulder's position.
        Destroy(gameObject);

        // The Player-tagged object is needed by both branches and by ShakeCamera.
        GameObject player = GameObject.FindWithTag("Player");
        if (fromPlayer)
        {
            player.SendMessage("ChangePlayerState", NORVAVOController.CharacterState.Aim);
            KillCloseEnemies();
        }
        else
        {
            //Damage player
            DamagePlayer(player);
        }

        //Shake camera
        ShakeCamera(player);
    }
	

    //Destroy all near-by objects
    void KillCloseEnemies()
    {
        GameObject[] AIs = GameObject.FindGameObjectsWithTag("AIUnit");
        int killCount = 0;
        float maxdistance = 60.0f;
        Vector3 pos = this.transform.position;
        foreach (GameObject i in AIs)
        {
            Vector3 v = (i.transform.position - pos);
            float distance = v.sqrMagnitude;
            // Distances are squared, so 60 is a radius of about 7.75 units.
            if (distance < maxdistance)
            {
                i.SendMessage("ReduceHealth", 10000f);
                killCount++;
            }
        }

        // Only one bonus is given: 4 or more kills give multi-kill, exactly 3 triple, exactly 2
        // double, and 0 or 1 none.
        if (killCount > 3)
        {
            GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_MultiKill);
        }
        else if (killCount > 2)
        {
            GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_TripleKill);
        }
        else if (killCount > 1)
        {
            GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddBonus(BonusType.eBT_DoubleKill);
        }


        GameObject[] enemy_Catapults = GameObject.FindGameObjectsWithTag("EnemyCatapult");
        float maxdistance2 = 400.0f;
        if (enemy_Catapults.GetLength(0) > 0)
        {
            foreach (GameObject i in enemy_Catapults)
            {
                Vector3 v = (i.transform.position - pos);
                float distance = v.sqrMagnitude;
                // A squared limit of 400 is a 20-unit radius, and catapults get ReduceHealth with
                // no amount.
                if (distance < maxdistance2)
                {
                    i.SendMessage("ReduceHealth");
                }
            }
        }

    }

    void DamagePlayer(GameObject player)
    {
        //Set the collision distance
        float cDistance = 40.0f;

        Vector3 pos = transform.position;
        Vector3 vec = player.transform.position - pos;
        float playerDistanceFromObj = vec.sqrMagnitude;

        // A squared limit of 40 means the player is hit within about 6.3 units.
        if (playerDistanceFromObj < cDistance)
        {
            player.GetComponent<NORVAVOController>().ApplyDamage(DamageType.eDT_CatapultDamage, this.transform.position);
        }
    }

    void ShakeCamera(GameObject player)
    {
        float maxdistance = 100.0f;
        Vector3 pos = this.transform.position;
        Vector3 v = (player.transform.position - pos);
        float distance = v.sqrMagnitude;
        // Within 10 units (squared 100) the rumble is 0.05, up to about 17.3 units (squared 300)
        // it is 0.04, and beyond that it is 0.03, so every destroyed boulder shakes the camera.
        if (distance <= maxdistance)
        {
        	player.GetComponent<NORVAVOCameraController>().CameraRumble(0.05f, 0.001f);
        }
        else if (distance > maxdistance && distance <= 300.0f)
        {
			player.GetComponent<NORVAVOCameraController>().CameraRumble(0.04f, 0.001f);
        }
        else
        {
            player.GetComponent<NORVAVOCameraController>().CameraRumble(0.03f, 0.001f);
        }      
    }

	void OnTriggerEnter(Collider collider)
	{
		// Only Weapon hits on a boulder not marked m_FromPlayer come here, and a non-explosive
		// arrow then does nothing.
		if(collider.gameObject.tag == "Weapon" && !m_FromPlayer)
		{
			if(collider.gameObject.GetComponent<HL_Arrow>().GetArrowType() == HL_Arrow.ArrowType.ExplosiveArrow)
			{
				
				// textObj is kept, so one boulder spawns at most one popup.
				if(textObj == null)
				{
					int currency = 500;
					textObj = Instantiate(Resources.Load("EconomyVisual"), transform.position, Quaternion.identity)as GameObject;
					textObj.GetComponent<EconomyVisual>().text = currency.ToString();
				}
				
				GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().AddSpecialEvent(SpecialEventType.eSET_CatapultShot);
				
	        	Destroy(gameObject);
				
				GameObject prb = Instantiate(m_boulderDebris, this.transform.position, Quaternion.identity) as GameObject;
				Destroy(prb, 4);
			}
			
		}
        else
        {
            // Any other trigger, including a Weapon when m_FromPlayer is set, ends a player-owned
            // boulder through DestroyBoulder.
            bool fromPlayer = transform.GetComponent<Boulder>().GetPlayerOwned();
            if (fromPlayer)
            {
                DestroyBoulder();
            }
        }
	}

}
