using UnityEngine;

/// <summary>
/// A cover point: it tells the player when entered and holds neighbour points plus the animations
/// for moving in and out of cover.
/// </summary>
public class CoverTrigger1 : MonoBehaviour {

	public int coverPointNum;

	public int _minAngle;//coverpoint qudrants think like vertical lines mainly, so player traverses only is exact quadrant
	public int _maxAngle;

	public Transform _prevCoverPoint;
	public Transform _nextCoverPoint;

	public enum CameraOffsetSide
	{
		Right,
		Left,
	}

	public CameraOffsetSide _camOffsetSide;

	public enum CPtsTraversalAnims
	{
		SprintRun,
		RajiniDiveRoll,
		RajiniRoll,
		RajiniSwatTrunL,
		RajiniSwatTrunR,
		Rajinirun,
		Cartwheel,
	}

	public CPtsTraversalAnims _AnimToPrevCPoint;

	public CPtsTraversalAnims _AnimToNextCPoint;

	public enum CPtsCoverAnims
	{
		RajiniCrouch,
		RajiniLCover,
		RajiniRCover,
	}
		
	public CPtsCoverAnims _coverAnimation;
	
	public enum CPtsUnCoverAnims
	{
		RajiniGetUp,
		RajiniLGetout,
		RajiniRGetout,
	}
	
	public CPtsUnCoverAnims _unCoverAnimation;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			// Passes this GameObject so the receiver can read its settings. SendMessage logs an
			// error if Player has no OnReachedCoverPt.
			other.SendMessage("OnReachedCoverPt", gameObject);
		}
	}

	public int GetCoverPtNum()
	{
		return coverPointNum;
	}
}
