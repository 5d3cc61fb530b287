/*
 * Drives enemy waves. Each frame it either counts down a delay or spawns one unit of the current
 * wave, then waits until every unit of that wave is gone before moving to the next. Start
 * validates the prefabs, widens the prefab table to eight entries and sizes the first wave's
 * instance array. m_ShouldBeginSpawn switches between the countdown in HandleSpawnDelay and
 * SpawnAI, and SpawnAI rewrites the current wave's m_WaveSpawnDelay to pace its units. After the
 * last wave the player gets the Victory state and the level's unlock key is saved, unless
 * m_InfiniteSpawn restarts from wave 0.
 */
using UnityEngine;

public class AISpawnSystem : MonoBehaviour
{
	public GameObject[] m_AIPrefabs;	
	public Waves[] m_AIWaves;
	/// <summary>
	/// Holds the spawned instances of the current wave. Destroyed Unity objects compare equal to
	/// null, so an all-null array means the wave is cleared.
	/// </summary>
	private GameObject[] m_CurrentWave = null;
	
	/// <summary>
	/// When false, Update runs the countdown in HandleSpawnDelay instead of spawning.
	/// </summary>
	private bool m_ShouldBeginSpawn;
	private bool m_IsSpawnComplete;
	
	private int m_CurrentAIWaveIndex;
	private int m_CurrentSpawnIndex;
	
	private float m_ElapsedBeforeSpawn;
	
	public bool m_InfiniteSpawn = false;
	
	void Start()
	{
		AdMobIntegration.Get().CreateBanner();
		// Initialize	
		m_CurrentAIWaveIndex = 0;
		m_CurrentSpawnIndex = 0;
		m_IsSpawnComplete = false;
		m_ShouldBeginSpawn = true;
		
		// Any unassigned prefab logs an error and blocks spawning, but Start keeps going.
		for(int i = 0; i < m_AIPrefabs.Length; i++)
		{
			if(m_AIPrefabs[i] == null)
			{
				Debug.LogError("All AI Prefabs not set");
				m_ShouldBeginSpawn = false;
			}	
		}
		
		
		// armored unit types reuse the first four prefabs
		GameObject[] assignedPrefabs = m_AIPrefabs;
		// The unit type is cast to an index into this table. Indices 4 to 7 repeat 0 to 3, so
		// index 5 gets assignedPrefabs[1]. At least four prefabs must be assigned.
		m_AIPrefabs = new GameObject[8];

		for (int i =0; i < m_AIPrefabs.Length; i++) {
			if( i < 4){
				m_AIPrefabs[i] = assignedPrefabs[i];		
			} else {
				m_AIPrefabs[i] = assignedPrefabs[i-4];		
			}
		}

		// If the first wave has a positive delay, the level starts in the countdown state.
		if(m_AIWaves[0] != null)
		{
			if(m_AIWaves[0].m_WaveSpawnDelay > 0)
			{
				m_ShouldBeginSpawn = false;
			}
		}
		else
		{
			Debug.LogError("No waves to spawn");
			m_ShouldBeginSpawn = false;
		}
		
		// The gap is picked once per level. With the default of 1.5 it falls between 1.5 and 2.0
		// seconds.
		m_SpawnGap = UnityEngine.Random.Range(m_SpawnDelayForEachAI, m_SpawnDelayForEachAI + 0.5f);
		
		m_CurrentWave = new GameObject[m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI.Length];
        AdMobIntegration.Get().ShowBanner();

	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GameStateManager.GetInstance().IsGamePaused() == true) {
			return;				
		}		
		
		// The catapult checks start only after 3 seconds of level time. While they hold, Victory
		// is sent every frame, but the message is shown only once.
		if(Time.timeSinceLevelLoad > 3f)
		{
			if(CheckIfCataPultDestroyedInLevel4() || CheckIfCataPultDestroyedInLevel5())
			{
				if(!m_displayLevelEndGratification) {
					GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGratification>().GratificationMessage("Level Complete");
					m_displayLevelEndGratification = true;
				}
				GameObject.FindGameObjectWithTag("Player").SendMessage("ChangePlayerState",NORVAVOController.CharacterState.Victory);
			}
		}
		
		if(m_ShouldBeginSpawn == true)
		{
			if(m_IsSpawnComplete == false)
			{
				SpawnAI();
			}
			else
			{				
				// The next wave may start only when no unit of this wave is still alive.
				bool spawnNext = true;
				for(int i = 0; i < m_CurrentWave.Length; i++)
				{
					if(m_CurrentWave[i] != null)
					{
						spawnNext = false;
					}					
				}

				if(spawnNext == true)
				{
					m_CurrentAIWaveIndex += 1;
					
					// Without infinite spawn the index keeps climbing past the last wave, so this
					// branch runs again every frame after the level ends.
					if(m_CurrentAIWaveIndex >= m_AIWaves.Length)
					{
						if(m_InfiniteSpawn == true)
						{
							// The final spawn of wave 0 left its delay at 0, so the countdown
							// releases the restarted wave on the next frame.
							m_CurrentAIWaveIndex = 0;
							m_ShouldBeginSpawn = false;
							m_IsSpawnComplete = false;
							m_CurrentWave = new GameObject[m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI.Length];
							m_CurrentSpawnIndex = 0;						
						}
						else
						{
							// Level ends
							if(!m_displayLevelEndGratification) {
								GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGratification>().GratificationMessage("Level Complete");
								m_displayLevelEndGratification = true;
							}
							GameObject.FindGameObjectWithTag("Player").SendMessage("ChangePlayerState",NORVAVOController.CharacterState.Victory);
						}
						// Writes the unlock key, the level name followed by "_unLock", set to 1.
						// In infinite mode this happens at each wrap.
						PlayerPrefs.SetInt(Application.loadedLevelName + "_unLock", 1);
					}
					else
					{
						// The next wave starts in the countdown state, so its own m_WaveSpawnDelay
						// is waited out first.
						m_ShouldBeginSpawn = false;
						m_IsSpawnComplete = false;
						m_CurrentWave = new GameObject[m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI.Length];
						m_CurrentSpawnIndex = 0;						
					}					
				}
			}
		}
		else
		{
			HandleSpawnDelay();
		}
	}
	
	/// <summary>
	/// Adds frame time until the current wave's delay is reached, then hands control back to
	/// spawning and resets the timer. The index guard skips the countdown once past the final wave.
	/// </summary>
	void HandleSpawnDelay()
	{
		if(m_CurrentAIWaveIndex < m_AIWaves.Length)
		{
			if(m_AIWaves[m_CurrentAIWaveIndex].m_WaveSpawnDelay <= m_ElapsedBeforeSpawn)
			{
				m_ShouldBeginSpawn = true;
				m_ElapsedBeforeSpawn = 0f;
			}
			else
			{
				m_ElapsedBeforeSpawn += Time.deltaTime;
			}
		}		
	}
	
	/// <summary>
	/// Spawns exactly one unit per call, at a random spawn point of the current wave, using the
	/// unit's type as the prefab index.
	/// </summary>
	void SpawnAI()
	{
		if(m_CurrentAIWaveIndex >= 0)
		{
			// Randomize Spawn Point
			Transform spawnPoint = m_AIWaves[m_CurrentAIWaveIndex].GetRandomSpawnPoint();
			
			// Instantiate unit
			m_CurrentWave[m_CurrentSpawnIndex] = Instantiate(m_AIPrefabs[(int)m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[m_CurrentSpawnIndex].m_AIType],
									spawnPoint.position,Quaternion.identity) as GameObject;
									
			// Spawn points whose name contains both "Tower" and "Spawn" get a unit scaled to 1.3
			// and flagged as a tower unit on whichever unit component its type uses.
			if(spawnPoint.gameObject.name.Contains("Tower") && spawnPoint.gameObject.name.Contains("Spawn")) {
				m_CurrentWave[m_CurrentSpawnIndex].transform.localScale = new Vector3(1.3f,1.3f,1.3f);
				switch(m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[m_CurrentSpawnIndex].m_AIType)
				{
				case AITypes.AIT_Archer:{
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Archer>().SetTowerUnit = true;
				}break;
				case AITypes.AIT_Axemen:{
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Axemen>().SetTowerUnit = true;
				}break;
				case AITypes.AIT_Bombers:{
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Bomber>().SetTowerUnit = true;
				}break;
				case AITypes.AIT_Spearmen:{
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Spearmen>().SetTowerUnit = true;
				}break;
				case AITypes.AIT_ArcherArmored:{
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Archer>().SetTowerUnit = true;
				}break;
				case AITypes.AIT_AxemenArmored:{
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Axemen>().SetTowerUnit = true;
				}break;
				case AITypes.AIT_BombersArmored:{
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Bomber>().SetTowerUnit = true;
				}break;
				case AITypes.AIT_SpearmenArmored:{
					m_CurrentWave[m_CurrentSpawnIndex].GetComponent<Spearmen>().SetTowerUnit = true;
				}break;
				}
			}
			
			// Armored types share prefabs with the plain types, so armor has to be switched on
			// after instantiation.
			CategorizeArmoredUnits(m_CurrentSpawnIndex, m_CurrentWave[m_CurrentSpawnIndex]);
			
			m_CurrentSpawnIndex += 1;
			// A flag of false means this wave's message has not been shown yet. For a wave of
			// three, the first spawn shows "Wave 1" and sets the flag. The third spawn shows
			// nothing, clears the flag and moves the counter to 2.
			if(m_CurrentSpawnIndex >= m_CurrentWave.Length)
			{
				// A wave of one unit ends here on its first spawn, so its message is shown here.
				if(!ShowWaveGratification) {
					GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGratification>().GratificationMessage("Wave "+ m_WaveCounter.ToString());
				}
				ShowWaveGratification = false;
				m_WaveCounter ++;
				// A zero delay makes any later countdown on this wave, such as an infinite-mode
				// restart, finish at once.
				m_AIWaves[m_CurrentAIWaveIndex].m_WaveSpawnDelay = 0;
				m_IsSpawnComplete = true;
			}
			else
			{

				if(!ShowWaveGratification) {
					ShowWaveGratification = true;
					GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerGratification>().GratificationMessage("Wave "+ m_WaveCounter.ToString());
				}
				// The wave's delay is overwritten with the gap, so HandleSpawnDelay waits that
				// long before the next unit. The inspector value is replaced at this point.
				m_AIWaves[m_CurrentAIWaveIndex].m_WaveSpawnDelay = m_SpawnGap;
				m_ShouldBeginSpawn = false;
			}
		}
	}
	
	/// <summary>
	/// Only the four armored types are changed; the others fall through the switch untouched.
	/// </summary>
	void CategorizeArmoredUnits(int AIIndex, GameObject AIObject)
	{
		switch(m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex].m_AIType)
		{
		case AITypes.AIT_ArcherArmored:{
			AIObject.GetComponent<Archer>().SetArmorForUnit();
		}break;
		case AITypes.AIT_AxemenArmored:{
			AIObject.GetComponent<Axemen>().SetArmorForUnit();
		}break;
		case AITypes.AIT_BombersArmored:{
			AIObject.GetComponent<Bomber>().SetArmorForUnit();
		}break;
		case AITypes.AIT_SpearmenArmored:{
			AIObject.GetComponent<Spearmen>().SetArmorForUnit();
		}break;
		
		}
		
	}
	
	
	/// <summary>
	/// Hands the wave's property entry for this unit to its unit component, picked by type. Armored
	/// and plain types use the same component.
	/// </summary>
	void SendUnitAttributes(int AIIndex, GameObject AIObject)
	{
		switch(m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex].m_AIType)
		{
		case AITypes.AIT_Archer:{
			AIObject.GetComponent<Archer>().UnitProperties = m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
		}break;
		case AITypes.AIT_Axemen:{
			AIObject.GetComponent<Axemen>().UnitProperties = m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
		}break;
		case AITypes.AIT_Bombers:{
			AIObject.GetComponent<Bomber>().UnitProperties = m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
		}break;
		case AITypes.AIT_Spearmen:{
			AIObject.GetComponent<Spearmen>().UnitProperties = m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
		}break;
		case AITypes.AIT_ArcherArmored:{
			AIObject.GetComponent<Archer>().UnitProperties = m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
		}break;
		case AITypes.AIT_AxemenArmored:{
			AIObject.GetComponent<Axemen>().UnitProperties = m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
		}break;
		case AITypes.AIT_BombersArmored:{
			AIObject.GetComponent<Bomber>().UnitProperties = m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
		}break;
		case AITypes.AIT_SpearmenArmored:{
			AIObject.GetComponent<Spearmen>().UnitProperties = m_AIWaves[m_CurrentAIWaveIndex].m_NumberOfAI[AIIndex];
		}break;
		}
	}

	public float m_SpawnDelayForEachAI = 1.5f;     // the public time to delay before each spawn
	private float m_SpawnGap; 
	private int m_WaveCounter =1;

	private bool ShowWaveGratification = false;

	/// <summary>
	/// The &amp;&amp; short-circuits, so the level 4 catapult reference is read only in a scene
	/// whose name contains the level 4 name.
	/// </summary>
	bool CheckIfCataPultDestroyedInLevel4() {  
		if(Application.loadedLevelName.Contains("PalaceGrounds_Lvl04")
		   && CatapultRefLvl4.GetComponent<Catapult>().GetCatapultModelTransform() == null) {
			return true; 
		}
		return false;
	}

	/// <summary>
	/// Level 5 completes only when both referenced catapults have lost their model transform.
	/// </summary>
	bool CheckIfCataPultDestroyedInLevel5() {  
		if(Application.loadedLevelName.Contains("PalaceGrounds_Lvl05") 
		   && CatapultRefLvl5.GetComponent<Catapult>().GetCatapultModelTransform() == null && CatapultRefLvl6.GetComponent<Catapult>().GetCatapultModelTransform() == null) {
			return true; 
		}
		return false;
	}

	public GameObject CatapultRefLvl4;

	public GameObject CatapultRefLvl5;
	public GameObject CatapultRefLvl6;

	private bool m_displayLevelEndGratification = false;
}
