using UnityEngine;

/// <summary>
/// The coin pop-up where a kill paid: text holds the coins, which go to TotalCoins and to the level's
/// collectedCoins when it starts; it then rises and goes.
/// </summary>
public class EconomyVisual : MonoBehaviour
{
	public static int collectedCoins;

	public string text = string.Empty;
	public float m_RiseSpeed = 1.5f;
	public float m_Life = 1.5f;

	void Start()
	{
		int coins;
		if (int.TryParse(text, out coins))
		{
			collectedCoins += coins;
			PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + coins);
		}
		TextMesh textMesh = GetComponent<TextMesh>();
		if (textMesh != null)
		{
			textMesh.text = "+" + text;
		}
		Destroy(gameObject, m_Life);
	}

	void Update()
	{
		transform.position += Vector3.up * m_RiseSpeed * Time.deltaTime;
		if (Camera.main != null)
		{
			transform.rotation = Camera.main.transform.rotation;
		}
	}
}
