/*
 * Watches run progress each frame and unlocks six per-era achievements once their thresholds are
 * met. Update reads the run distance from DataManager and the coin count from GameInfo, and checks
 * achievement slots 1 to 6 for the current era. When a check passes, it records the unlock in
 * GameInfo, reports the matching ID through unlockAchievement and logs an analytics event via
 * FlurryManager. The two public flags hold run conditions for the no-trip and no-revive
 * achievements, and reset clears them. unlockAchievement reports to Unity's Social API and then
 * saves GameInfo data.
 */
using UnityEngine;

public class Achievements : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently awoken component; Instance() returns null before any Awake
	/// has run.
	/// </summary>
	private static Achievements instance;
	/// <summary>
	/// When true, blocks achievement 2 (1000 m without a trip) until reset clears it.
	/// </summary>
	public bool m_playerHitWithObstacle = false;
	/// <summary>
	/// When true, blocks achievement 3 (over 500 coins without a revive) until reset clears it.
	/// </summary>
	public bool m_playerRevived = false;

	// Use this for initialization
	void Start () 
	{
		
	}

	public static Achievements Instance()
	{
		return instance;
	}

	private void Awake()
	{
		instance = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Skips all checks until the DataManager singleton exists, since the distance checks read
		// from it.
		if(DataManager.instance == null)
			return;

		// Checks run only outside a multiplayer match, but on every frame, so each achievement must
		// be marked unlocked before it is reported.
		if (Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_None) 
		{
			// Slot numbers 1 to 6 index per-era unlock state in GameInfo, so each era earns its
			// own copy of every achievement.
			if (!GameInfo.Instance ().isAchievementUnlocked (GameInfo.Instance ().getEra (), 1)) 
			{
				if(DataManager.instance.getAchievementDistance() > 5000)
				{
					GameInfo.Instance().setAchievementUnlocked(GameInfo.Instance().getEra(), 1);
					// An era not listed here reports nothing, yet the slot stays marked unlocked
					// and the Flurry event below is still logged.
					switch (GameInfo.Instance().getEra())
					{
					case SectionManager.E_Era.E_JURASSIC_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_JURASSIC_RUN_5000");
						break;
					case SectionManager.E_Era.E_ROMAN_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_ROMAN_RUN_5000");
						break;
					case SectionManager.E_Era.E_FUTURISTIC_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_FUTURISTIC_RUN_5000");
						break;
					case SectionManager.E_Era.E_NEWYORKCITY_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_NEWYORKCITY_RUN_5000");
						break;
					case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_SVARTALFNEIM_RUN_5000");
						break;
					}
					// The parameter key joins the era enum name, a space and
					// ACHIEVEMENTS_PARAMETER.
					FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ACHIEVEMENTS, GameInfo.Instance().getEra() + " " + FlurryManager.ACHIEVEMENTS_PARAMETER, "Run for 5000 m");
				}
			} 

			if(!GameInfo.Instance().isAchievementUnlocked( GameInfo.Instance().getEra(), 2 ))
			{
				// Needs both the distance and a clean run; once m_playerHitWithObstacle is set,
				// this check fails every frame until reset.
				if(DataManager.instance.getAchievementDistance() > 1000 && !m_playerHitWithObstacle)
				{
					GameInfo.Instance().setAchievementUnlocked(GameInfo.Instance().getEra(), 2);
					switch (GameInfo.Instance().getEra())
					{
					case SectionManager.E_Era.E_JURASSIC_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_JURASSIC_NO_TRIP_1000");
						break;
					case SectionManager.E_Era.E_ROMAN_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_ROMAN_NO_TRIP_1000");
						break;
					case SectionManager.E_Era.E_FUTURISTIC_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_FUTURISTIC_NO_TRIP_1000");
						break;
					case SectionManager.E_Era.E_NEWYORKCITY_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_NEWYORKCITY_NO_TRIP_1000");
						break;
					case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_SVARTALFNEIM_NO_TRIP_1000");
						break;
					}
					FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ACHIEVEMENTS, GameInfo.Instance().getEra() + " " + FlurryManager.ACHIEVEMENTS_PARAMETER, "Run for 1000 m without getting trip");
				}
			}

			if(!GameInfo.Instance().isAchievementUnlocked(GameInfo.Instance().getEra(), 3))
			{
				// Coins come from GameInfo, while distance comes from DataManager; 501 coins with
				// no revive unlocks, but exactly 500 does not, because the test is strictly
				// greater.
				if(GameInfo.Instance().getAchivementCoins() > 500 && !m_playerRevived)
				{
					GameInfo.Instance().setAchievementUnlocked(GameInfo.Instance().getEra(), 3);
					switch (GameInfo.Instance().getEra())
					{
					case SectionManager.E_Era.E_JURASSIC_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_JURASSIC_COINS_500_NO_REVIVE");
						break;
					case SectionManager.E_Era.E_ROMAN_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_ROMAN_COINS_500_NO_REVIVE");
						break;
					case SectionManager.E_Era.E_FUTURISTIC_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_FUTURISTIC_COINS_500_NO_REVIVE");
						break;
					case SectionManager.E_Era.E_NEWYORKCITY_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_NEWYORKCITY_COINS_500_NO_REVIVE");
						break;
					case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_SVARTALFNEIM_COINS_500_NO_REVIVE");
						break;
					}
					FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ACHIEVEMENTS, GameInfo.Instance().getEra() + " " + FlurryManager.ACHIEVEMENTS_PARAMETER, "Collect 500 coins without getting Revive");
				}
			}

			if(!GameInfo.Instance().isAchievementUnlocked(GameInfo.Instance().getEra(), 4))
			{
				// No condition flag here, so reaching over 5000 coins unlocks it even after
				// revives.
				if(GameInfo.Instance().getAchivementCoins() > 5000)
				{
					GameInfo.Instance().setAchievementUnlocked(GameInfo.Instance().getEra(), 4);
					switch (GameInfo.Instance().getEra())
					{
					case SectionManager.E_Era.E_JURASSIC_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_JURASSIC_COINS_5000");
						break;
					case SectionManager.E_Era.E_ROMAN_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_ROMAN_COINS_5000");
						break;
					case SectionManager.E_Era.E_FUTURISTIC_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_FUTURISTIC_COINS_5000");
						break;
					case SectionManager.E_Era.E_NEWYORKCITY_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_NEWYORKCITY_COINS_5000");
						break;
					case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
						unlockAchievement("YOUR_ACHIEVEMENT_ID_SVARTALFNEIM_COINS_5000");
						break;
					}
					FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ACHIEVEMENTS, GameInfo.Instance().getEra() + " " + FlurryManager.ACHIEVEMENTS_PARAMETER, "Collect 5000 coins in a run");
				}
			}

				if(!GameInfo.Instance().isAchievementUnlocked(GameInfo.Instance().getEra(), 5))
				{
					// Both must hold at once: 3001 m with 0 coins unlocks, but any coin count of 1
					// or more fails it.
					if (GameInfo.Instance().getAchivementCoins() < 1 && DataManager.instance.getAchievementDistance() > 3000) 
					{
						GameInfo.Instance ().setAchievementUnlocked (GameInfo.Instance ().getEra (), 5);
						switch (GameInfo.Instance().getEra())
						{
						case SectionManager.E_Era.E_JURASSIC_ERA:
							unlockAchievement("YOUR_ACHIEVEMENT_ID_JURASSIC_NO_COIN_3000");
							break;
						case SectionManager.E_Era.E_ROMAN_ERA:
							unlockAchievement("YOUR_ACHIEVEMENT_ID_ROMAN_NO_COIN_3000");
							break;
						case SectionManager.E_Era.E_FUTURISTIC_ERA:
							unlockAchievement("YOUR_ACHIEVEMENT_ID_FUTURISTIC_NO_COIN_3000");
							break;
						case SectionManager.E_Era.E_NEWYORKCITY_ERA:
							unlockAchievement("YOUR_ACHIEVEMENT_ID_NEWYORKCITY_NO_COIN_3000");
							break;
						case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
							unlockAchievement("YOUR_ACHIEVEMENT_ID_SVARTALFNEIM_NO_COIN_3000");
							break;
						}
						FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ACHIEVEMENTS, GameInfo.Instance().getEra() + " " + FlurryManager.ACHIEVEMENTS_PARAMETER, "Run for 3000m without collecting coin");
					}
				}

				if(!GameInfo.Instance().isAchievementUnlocked(GameInfo.Instance().getEra(), 6))
				{
					// Checked independently of slot 1, so a single frame past 20000 can unlock
					// both the 5000 and the 20000 achievement if neither was unlocked yet.
					if (DataManager.instance.getAchievementDistance () > 20000) 
					{
						GameInfo.Instance ().setAchievementUnlocked (GameInfo.Instance ().getEra (), 6);
						switch (GameInfo.Instance().getEra())
						{
						case SectionManager.E_Era.E_JURASSIC_ERA:
							unlockAchievement("YOUR_ACHIEVEMENT_ID_JURASSIC_RUN_20000");
							break;
						case SectionManager.E_Era.E_ROMAN_ERA:
							unlockAchievement("YOUR_ACHIEVEMENT_ID_ROMAN_RUN_20000");
							break;
						case SectionManager.E_Era.E_FUTURISTIC_ERA:
							unlockAchievement("YOUR_ACHIEVEMENT_ID_FUTURISTIC_RUN_20000");
							break;
						case SectionManager.E_Era.E_NEWYORKCITY_ERA:
							unlockAchievement("YOUR_ACHIEVEMENT_ID_NEWYORKCITY_RUN_20000");
							break;
						case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
							unlockAchievement("YOUR_ACHIEVEMENT_ID_SVARTALFNEIM_RUN_20000");
							break;
						}
						FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ACHIEVEMENTS, GameInfo.Instance().getEra() + " " + FlurryManager.ACHIEVEMENTS_PARAMETER, "Run for 20000m in a run");
					}
				}
		}
	}

	/// <summary>
	/// Reports 100 percent progress for the given platform achievement ID, which the Social API
	/// treats as completing it, then saves GameInfo.
	/// </summary>
	void unlockAchievement(string _id)
	{
		#region unity achievements
		if(Social.localUser != null)
		{
			// The callback runs asynchronously; its result only drives debug logging and does not
			// undo the unlock already stored in GameInfo.
			Social.ReportProgress( _id, 100.0f, (bool success) => {
				if(success)
				{
					if(AssetBundleManager.Instance().isDebug)
					     MyDebug.Log ("Achievement 6 Unlocked");
				}
				else
				{
					if(AssetBundleManager.Instance().isDebug)
						MyDebug.Log ("Achievement 6 unlocking failed");
				}
			});
		}
		#endregion

		// Runs right after the report is requested, without waiting for the callback, so the slot
		// marked unlocked in Update is persisted even if reporting fails.
		GameInfo.Instance().saveData();
	}

	/// <summary>
	/// Clears both per-run condition flags; it has to be called at run start, or achievements 2 and
	/// 3 stay blocked after one trip or revive.
	/// </summary>
	public void reset()
	{
		m_playerRevived = false;
		m_playerHitWithObstacle = false; 
	}
}
