using UnityEngine;

/// <summary>
/// An arrow, held until it is set flying: from the player along the aim (the point under the screen's centre), or
/// from an enemy at the hero. It flies straight, stops in the first collider on its way (where that collider's
/// trigger takes the hit) and goes after a while. A split arrow given an id of n flies as n arrows fanned out; an
/// explosive one blasts where it stops.
/// </summary>
public class HL_Arrow : MonoBehaviour
{
	public enum ArrowType { RegularArrow, ExplosiveArrow, SplitArrow, RapidArrow }

	public enum ArrowState { Held, FlyFromPlayer, FlyFromAI }

	public Transform TargetGuider;
	public GameObject _explosonPFX;
	public float m_Speed = 60f;
	public float m_Range = 150f;
	public float m_SplitAngle = 8f;
	public float m_LifeAfterHit = 3f;

	private ArrowType m_Type = ArrowType.RegularArrow;
	private ArrowState m_State = ArrowState.Held;
	private int m_ID;
	private Vector3 m_Direction;
	private float m_Travelled;
	private bool m_Stopped;

	public ArrowType GetArrowType()
	{
		return m_Type;
	}

	public void SetArrowType(ArrowType type)
	{
		m_Type = type;
	}

	public void SetID(int id)
	{
		m_ID = id;
	}

	public void SetState(ArrowState state)
	{
		m_State = state;
		if (state == ArrowState.FlyFromPlayer)
		{
			m_Direction = AimPoint() - transform.position;
			if (m_Type == ArrowType.SplitArrow)
			{
				Split();
			}
		}
		else if (state == ArrowState.FlyFromAI)
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			m_Direction = player != null ? player.transform.position + Vector3.up - transform.position : transform.forward;
		}
		m_Direction = m_Direction.normalized;
		transform.rotation = Quaternion.LookRotation(m_Direction);
	}

	/// <summary>
	/// What the crosshair is on: the first collider under the screen's centre that is not the player's, or a point
	/// far along the camera's view.
	/// </summary>
	private Vector3 AimPoint()
	{
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
		foreach (RaycastHit hit in Physics.RaycastAll(ray, m_Range))
		{
			if (!hit.collider.transform.root.CompareTag("Player") && !hit.collider.isTrigger)
			{
				return hit.point;
			}
			if (hit.collider.name == "AI_HeadCollider" || hit.collider.name == "AI_BodyCollider")
			{
				return hit.point;
			}
		}
		return ray.GetPoint(m_Range);
	}

	/// <summary>
	/// Sends m_ID - 1 copies off, turned to both sides by m_SplitAngle steps; the copies do not split again.
	/// </summary>
	private void Split()
	{
		for (int i = 1; i < m_ID; i++)
		{
			float angle = m_SplitAngle * ((i + 1) / 2) * (i % 2 == 1 ? 1f : -1f);
			GameObject copy = Instantiate(gameObject, transform.position, transform.rotation) as GameObject;
			HL_Arrow arrow = copy.GetComponent<HL_Arrow>();
			arrow.m_Type = ArrowType.SplitArrow;
			arrow.m_State = ArrowState.FlyFromPlayer;
			arrow.m_Direction = Quaternion.AngleAxis(angle, Vector3.up) * m_Direction.normalized;
			copy.transform.rotation = Quaternion.LookRotation(arrow.m_Direction);
		}
		m_ID = 0;
	}

	void Update()
	{
		if (GameStateManager.GetInstance().IsGamePaused() || m_State == ArrowState.Held || m_Stopped)
		{
			return;
		}

		float step = m_Speed * Time.deltaTime;
		// A flying arrow meets every layer, as a collision does; Ignore Raycast keeps only rays such as the camera's off.
		foreach (RaycastHit hit in Physics.RaycastAll(transform.position, m_Direction, step, ~0))
		{
			if (Ignores(hit.collider))
			{
				continue;
			}
			transform.position = hit.point;
			Stop();
			return;
		}
		transform.position += m_Direction * step;
		m_Travelled += step;
		if (m_Travelled > m_Range)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// An arrow passes through itself, its own side's weapons and bodies, and the cover points' triggers.
	/// </summary>
	private bool Ignores(Collider other)
	{
		if (other.transform.IsChildOf(transform) || other.GetComponent<CoverTrigger1>() != null)
		{
			return true;
		}
		Transform root = other.transform.root;
		if (m_State == ArrowState.FlyFromPlayer)
		{
			return root.CompareTag("Player") || other.CompareTag("Weapon");
		}
		return root.CompareTag("AIUnit") || other.CompareTag("AIWeapon");
	}

	private void Stop()
	{
		m_Stopped = true;
		if (m_Type == ArrowType.ExplosiveArrow && _explosonPFX != null)
		{
			GameObject blast = Instantiate(_explosonPFX, transform.position, Quaternion.identity) as GameObject;
			blast.SendMessage("SetParentObj", transform, SendMessageOptions.DontRequireReceiver);
			blast.SendMessage("SetArrowType", ArrowType.ExplosiveArrow, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject, m_LifeAfterHit);
	}
}
