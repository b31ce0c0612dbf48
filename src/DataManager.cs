using UnityEngine;

/// <summary>
/// The counters of one run: metres run, the gap to the chaser and the obstacles hit.
/// </summary>
public class DataManager : MonoBehaviour
{
	public static DataManager instance;

	/// <summary>
	/// The chaser falls this many metres further behind for each metre run, starts a run
	/// bttStartDistance behind, and gains bttHitDistance on a hit when far behind.
	/// </summary>
	public float bttGainPerMetre = 0.1f;
	public float bttStartDistance = 20f;
	public float bttHitDistance = 100f;

	public int checkPoint;
	public float crystalSpawnDist;
	public bool f_Collision;
	public bool m_HighScoreAnimation;

	int m_distance;
	int m_achievementDistance;
	float m_bttDistance;
	int m_collisionCount;

	void Awake()
	{
		instance = this;
	}

	public int getDistance()
	{
		return m_distance;
	}

	/// <summary>
	/// Metres gained also count for the achievements and widen the gap to the chaser.
	/// </summary>
	public void setDistance(int distance)
	{
		if(distance > m_distance)
		{
			m_achievementDistance += distance - m_distance;
			m_bttDistance += (distance - m_distance) * bttGainPerMetre;
		}
		m_distance = distance;
	}

	public int getAchievementDistance()
	{
		return m_achievementDistance;
	}

	public void setAchievementDistance(int distance)
	{
		m_achievementDistance = distance;
	}

	public float getBttDistance()
	{
		return m_bttDistance;
	}

	public void setBttDistance(float distance)
	{
		m_bttDistance = distance;
	}

	public void subtractBttDistance()
	{
		m_bttDistance -= bttHitDistance;
	}

	public void resetBttDistance()
	{
		m_bttDistance = bttStartDistance;
	}

	public int getCollisionCount()
	{
		return m_collisionCount;
	}

	public void SetCollisionCount(int count)
	{
		m_collisionCount = count;
	}

	/// <summary>
	/// One more obstacle hit: the health bar drops and the camera shakes.
	/// </summary>
	public void obstacleCollision()
	{
		m_collisionCount++;
		if(ProgressBar.Instance != null)
		{
			ProgressBar.Instance.ClipHealthBar(1f - (float)m_collisionCount / PlayerController.instance.maxCollisions);
		}
		CameraMovement.instance.shakeCamera();
	}
}
