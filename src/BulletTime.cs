using UnityEngine;

/// <summary>
/// Slow motion: while Globals.slomo the game runs slower and the seconds used come off what is left.
/// The seconds are bought, and kept in PlayerPrefs.
/// </summary>
public class BulletTime : MonoBehaviour
{
	public static float m_bulletTimeLeftInSeconds;
	public static float m_startTime;
	public float slowTimeScale = 0.3f;

	bool wasSlomo;

	void Start()
	{
		m_bulletTimeLeftInSeconds = PlayerPrefs.GetFloat("bulletTimeLeft", 0);
	}

	void Update()
	{
		if (Globals.slomo)
		{
			m_bulletTimeLeftInSeconds -= Time.time - m_startTime;
			m_startTime = Time.time;
			if (m_bulletTimeLeftInSeconds <= 0)
			{
				m_bulletTimeLeftInSeconds = 0;
				Globals.slomo = false;
			}
			else
			{
				Time.timeScale = slowTimeScale;
			}
		}

		// A pause holds the time scale at 0.
		if (wasSlomo && !Globals.slomo && Time.timeScale > 0)
		{
			Time.timeScale = 1;
		}
		wasSlomo = Globals.slomo;
	}

	public static void saveBulletTimeUses()
	{
		PlayerPrefs.SetFloat("bulletTimeLeft", m_bulletTimeLeftInSeconds);
		PlayerPrefs.Save();
	}
}
