/// <summary>
/// The community user of this run: who is signed in, and what the sign-in pages have learnt of them.
/// </summary>
public class GCUserDetails
{
	private static GCUserDetails m_Instance;

	public bool isLoggedIn;
	public bool skipLogin;
	public bool termsAccepted;
	public int gcPoints;
	public string name = string.Empty;
	public string gcLoginName = string.Empty;

	private GCUserDetails()
	{
	}

	public static GCUserDetails GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new GCUserDetails();
		}

		return m_Instance;
	}

	public string GetName()
	{
		return name;
	}

	public string GetGCLoginName()
	{
		return gcLoginName;
	}
}
