/*
 * Each frame, reads PlayerPrefs progress for a fixed list of level names. For every level after
 * the tutorial whose flag is 1, it hides that level's lock object. For levels with a medal rating
 * of 1 to 3, it shows a stats panel whose medal material and mm:ss time come from stored keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class levelUnlockControl : MonoBehaviour 
{
	/// <summary>
	/// Index i-1 holds the lock for ListOfLevelNames[i], so ten entries are needed, because the
	/// tutorial has no lock.
	/// </summary>
	public	GameObject[]	lockObjects;
	
	/// <summary>
	/// Medal materials are indexed by rating minus one, so ratings 1 to 3 read entries 0 to 2.
	/// </summary>
	public	List<Material>	MaterialList		=	new	List<Material>();
	/// <summary>
	/// Holds one stats panel per level name, in the same order as ListOfLevelNames.
	/// </summary>
	public	List<GameObject>	LevelStatDetails	=	new List<GameObject>();
	
	string[]	ListOfLevelNames	=	new	string[]{	"Tutorial_Level",
														"CourtRoom_Lvl01",
														"CourtRoom_Lvl02",
														"CourtRoom_Lvl03",
														"CourtRoom_Lvl04",
														"CourtRoom_Lvl05",
														"PalaceGrounds_Lvl01",
														"PalaceGrounds_Lvl02",
														"PalaceGrounds_Lvl03",
														"PalaceGrounds_Lvl04",
														"PalaceGrounds_Lvl05"};

	void UnlockLevels()
	{

		for(int i =0;i<ListOfLevelNames.Length;i++)
		{
			if(i!=0)
			{
				// The activeSelf check lets this body run only once, in the frame the lock is
				// first hidden. A later level's stats panel is therefore filled only at that
				// moment.
				if(PlayerPrefs.GetInt(ListOfLevelNames[i])==1)
					if(lockObjects[i-1].activeSelf)
					{
						lockObjects[i-1].SetActive(false);
						// A rating outside 1 to 3, including a missing key that reads as 0, leaves
						// the panel hidden.
						if(PlayerPrefs.GetInt(ListOfLevelNames[i]+"MedalRating")>0)
							if(PlayerPrefs.GetInt(ListOfLevelNames[i]+"MedalRating")<4)
							{
							
							
							LevelStatDetails[i].SetActive(true);
							int	MedalRating = PlayerPrefs.GetInt(ListOfLevelNames[i]+"MedalRating");
							string	GameTime	= string.Empty;
							if(PlayerPrefs.HasKey(ListOfLevelNames[i]+"Time"))
							{
																
								int tempInt = PlayerPrefs.GetInt(ListOfLevelNames[i]+"Time");
								int seconds	=	0;
								int	minutes	=	0;
							
								// The stored time is whole seconds. For 125, seconds are 5 and
								// minutes are floor(2.08) = 2, which pads to "02:05". Minutes of
								// 100 or more stay unpadded.
								float sec	=	tempInt % 60f;
								seconds		=	(int)sec;
							
								float min	=	tempInt / 60f;
								minutes		=	Mathf.FloorToInt(min);

								string secText	=	null;
								if(seconds.ToString().Length < 2)
									secText	=	seconds.ToString().Insert(0,"0");
								else
									secText	=	seconds.ToString();
							
								string minText	= null;
							
								if(minutes.ToString().Length	< 2)
									minText = minutes.ToString().Insert(0,"0");
								else
									minText = minutes.ToString();

								GameTime	=	minText	+ ":"	+	secText;							
							}
							foreach(Transform child	in	LevelStatDetails[i].transform)
							{
								
								if(child.gameObject.name.Contains("Medal"))
								{	
									child.renderer.material	=	MaterialList[MedalRating-1];
								}
								else if(child.gameObject.name.Contains("Time"))
								{
									child.GetComponent<TextMesh>().text	=	GameTime;
								}
							}
						}
					}
			}
			else
			{
				// The tutorial has no lock object, so its stats panel is refreshed on every call.
				if(PlayerPrefs.GetInt(ListOfLevelNames[i]+"MedalRating")>0)
				{
					if(PlayerPrefs.GetInt(ListOfLevelNames[i]+"MedalRating")<4)
					{
						LevelStatDetails[i].SetActive(true);
						int	MedalRating = PlayerPrefs.GetInt(ListOfLevelNames[i]+"MedalRating");
						string	GameTime	= string.Empty;
						if(PlayerPrefs.HasKey(ListOfLevelNames[i]+"Time"))
						{
							int tempInt = PlayerPrefs.GetInt(ListOfLevelNames[i]+"Time");
							int seconds	=	0;
							int	minutes	=	0;
							
							float sec	=	tempInt % 60f;
							seconds		=	(int)sec;
							
							float min	=	tempInt / 60f;
							minutes		=	Mathf.FloorToInt(min);
							
							string secText	=	null;
							if(seconds.ToString().Length < 2)
								secText	=	seconds.ToString().Insert(0,"0");
							else
								secText	=	seconds.ToString();
							
							string minText	= null;
							
							if(minutes.ToString().Length	< 2)
								minText = minutes.ToString().Insert(0,"0");
							else
								minText = minutes.ToString();
							
							GameTime	=	minText	+ ":"	+	secText;
						}
						foreach(Transform child	in	LevelStatDetails[i].transform)
						{
							if(child.gameObject.name.Contains("Medal"))
							{	
								child.renderer.material	=	MaterialList[MedalRating-1];
							}
							else if(child.gameObject.name.Contains("Time"))
							{
								child.GetComponent<TextMesh>().text	=	GameTime;
							}
						}
					}
				}
			}
			
		}
	}
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs every frame, so the unlock key is rewritten whenever the PalaceGrounds_Lvl01 flag
		// is 1.
		if(PlayerPrefs.GetInt("PalaceGrounds_Lvl01")==1)
		{
			PlayerPrefs.SetInt("CourtRoom_Lvl05_unLock",1);
		}
		UnlockLevels();
	}

	void OnGUIs()
	{
	}
}
