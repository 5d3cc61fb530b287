/*
 * Keeps the scene's audio source playing or stopped according to a stored music setting. On two
 * palace levels it also shows a catapult hint once. Start finds the Player-tagged object and
 * defaults the setting to on. Update then checks that player's current cover point each frame to
 * choose between a gratification message and a one-time tutorial prefab.
 */
using UnityEngine;

public class MenuBGMusicHandler : MonoBehaviour
{
    private GameObject KochaDiyaanCharacter;
    private bool isTutorialMessageShown;
    private bool displayCatapultGratification = true;

    void Start()
    {
        KochaDiyaanCharacter = GameObject.FindGameObjectWithTag( "Player" );

        if( !( PlayerPrefs.HasKey( "music" ) ) )
        {
            PlayerPrefs.SetInt( "music", 1 );
        }
    }

    void Update()
    {
        if( ( Application.loadedLevelName.Equals( "PalaceGrounds_Lvl04" ) ) || ( Application.loadedLevelName.Equals( "PalaceGrounds_Lvl05" ) ) )
        {
            if( displayCatapultGratification == true )
            {
                // With a cover point, the message shows once and ends the check; without one, the
                // tutorial spawns at most once while the check goes on.
                if( KochaDiyaanCharacter.GetComponent<NORVAVOController>().GetCurrCoverPt() != null )
                {
                    KochaDiyaanCharacter.GetComponent<PlayerGratification>().GratificationMessage( "Destroy Catapults", 80, 25 );
                    displayCatapultGratification = false;
                }

                else
                {
                    if( isTutorialMessageShown == false )
                    {
                        Instantiate( Resources.Load( "CatapultTutorial" ), transform.position, Quaternion.identity );
                        isTutorialMessageShown = true;
                    }
                }
            }
        }
        // Music restarts after 0.1 s whenever the setting is 1 and the source is idle; any other
        // value stops it every frame.
        if( PlayerPrefs.GetInt( "music", 1 ) == 1 )
        {
            if( !( audio.isPlaying ) )
            {
                audio.PlayDelayed( 0.1f );
            }
        }
        else
        {
            audio.Stop();
        }
    }
}
