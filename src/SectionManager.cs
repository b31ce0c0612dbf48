/*
 * Chooses which block of platform sets the endless level draws from, for each era and section.
 * loadEra has loadSetObjects read one platform file's block counts, then writes start, end and
 * current set indexes into InfiniteSetManager. Those indexes treat
 * InfiniteSetGenerator.m_setObject as consecutive blocks: Tutorial, Portal, Section_0, Section_1,
 * Section_2, then Transition. sectionTransition picks a target section, and setTransition points
 * the manager at the matching transition set and target block, with m_currSection as the state
 * both read. init or loadEra must run before changeEra or setTransition, which use the cached
 * manager directly.
 */
using UnityEngine;
using System.Collections;

public class SectionManager : MonoBehaviour {
	/// <summary>
	/// Values 0 to 4 are also what loadEra passes to loadAndAssignAssets and what convertIntToEra
	/// returns; E_PORTAL and E_NONE have no platform file in loadEra.
	/// </summary>
	public enum E_Era
	{
		E_JURASSIC_ERA,
		E_ROMAN_ERA,
		E_FUTURISTIC_ERA,
		E_NEWYORKCITY_ERA,
		E_SVARTALFNEIM_ERA,
		E_PORTAL,
		E_NONE
	};

	public enum E_Section
	{
		E_None,
		E_Tutorial,
		E_Section0,
		E_Section1,
		E_Section2,
		E_Transition,
		E_Portal
	};
	
	/// <summary>
	/// The position of each pair here equals the offset setTransition adds to
	/// m_transitionStartIndex for that pair; the Section0 and Section1 to Tutorial moves have no
	/// entry.
	/// </summary>
	public enum E_Transition
	{
		E_Portal_Tutorial,
		E_Tutorial_Section0,
		E_Portal_Section0,
		E_Section0_Section1,
		E_Section1_Section0,
		E_Section0_Section2,
		E_Section2_Section0,
		E_Section1_Section2,
		E_Section2_Section1,
		E_Section0_Portal,
		E_Section1_Portal,
		E_Section2_Portal,
		E_None
	};
	
	/// <summary>
	/// Number of sets in each block of the loaded era's platform file, filled by loadSetObjects;
	/// their running sums give each block's start index in m_setObject.
	/// </summary>
	int m_Portal_count 		= 0;
	int m_Tutorial_count 	= 0;
	int m_section_0_count 	= 0;
	int m_section_1_count	= 0;
	int m_section_2_count	= 0;
	int m_transitionCount	= 0;
	
	/// <summary>
	/// Total number of sets in m_setObject after the era's file is read.
	/// </summary>
	int m_setCount			= 0;
	
	/// <summary>
	/// Every branch of setTransition and the pause check in loadEra read this, so it must still
	/// hold the section being left until a transition finishes.
	/// </summary>
	public E_Section m_currSection = E_Section.E_Section1;
	E_Section m_prevSection = E_Section.E_Section1;

	// Value to switch on/off the progress bar shown during transition
	bool m_startSectionProgressBar	= false;
	/// <summary>
	/// Distance reading taken when a transition to the portal begins; updateSectionProgressBar
	/// measures progress from it.
	/// </summary>
	int m_startDistanceOfSet		= 0;

	InfiniteSetManager 		m_infiniteSetManager;			
	InfiniteSetGenerator	m_infiniteSetGenerator;
	
	/// <summary>
	/// Resource names handed to Resources.Load for each era's platform file.
	/// </summary>
	string m_jurassicEraName 	= "JE_Platforms";
	string m_romanEraName		= "RE_Platforms";
	string m_FuturisticEraName 	= "FE_Platforms";
	string m_newYorkEraName 	= "NE_Platforms";
	string m_svartlfneimEraName = "SE_Platforms";

	/// <summary>
	/// Era queued by changeEra; resetSection sets it back to E_NONE.
	/// </summary>
	public E_Era m_nextEra 		= E_Era.E_NONE;
	int m_targetDistance		= 0;				//Length of tutorial or portal

	/// <summary>
	/// Assigned in Awake, so Instance() returns null until this object's Awake has run.
	/// </summary>
	private static SectionManager m_instance = null;
	public static SectionManager Instance()
	{
		return m_instance;
	}

	void Awake()
	{
		m_instance = this;
	}

	/// <summary>
	/// Caches the two set singletons. Without asset bundles it loads the saved era straight away:
	/// in the tutorial only when the era is futuristic and the tutorial flag is 1, otherwise at
	/// Section0. With asset bundles nothing is loaded here.
	/// </summary>
	public void init()
	{
		m_infiniteSetManager = InfiniteSetManager.Instance();
		m_infiniteSetGenerator = InfiniteSetGenerator.Instance();

		if(!AssetBundleManager.Instance().useAssetBundle())
		{
			if ( GameInfo.Instance().getEra() == E_Era.E_FUTURISTIC_ERA && GameInfo.Instance().getTutorial() == 1)
			{
				Instance().loadEra( GameInfo.Instance().getEra(), E_Section.E_Tutorial );
			}
			else
			{
				Instance().loadEra( GameInfo.Instance().getEra(), E_Section.E_Section0 );
			}
		}
	}

	//To give time to lettural text
	IEnumerator resumeGame()
	{
		// Waits one second, then undoes loadEra's pause step: it unpauses the game, lets the
		// player update, hides the portal text, fades and shows the pause button again.
		yield return new WaitForSeconds(1.0f);
		GameManager.instance.pauseGame(false);
		PlayerController.instance.stopPlayerUpdate = false;
		CameraFade.instance.shouldShowPortalText = false;
		CameraFade.instance.fadeOut( false );
		Revival.instance.pausebutton.SetActive(true);
	}

	// to load platforms based on the Era
	public void loadEra( E_Era _era, E_Section _section = E_Section.E_Portal )
	{
		// To freeze the game
		if( CameraMovement.instance != null && m_currSection == E_Section.E_Portal)
		{
			// The game is frozen only when arriving from the portal with a camera present;
			// resumeGame undoes this a second later.
			Revival.instance.pausebutton.SetActive(false);
			GameManager.instance.pauseGame(true);
			StartCoroutine(resumeGame());
		}

		// Fetched here as well, in case loadEra runs before init.
		if ( m_infiniteSetGenerator == null )
		{
			m_infiniteSetGenerator = InfiniteSetGenerator.Instance();
			m_infiniteSetManager = InfiniteSetManager.Instance();
		}

		MyDebug.Log("Loading New Era : "+_era);
		if(AssetBundleManager.Instance().isDebug)
			MyDebug.Log("Loading New Era : "+_era);

		// Emptied before the new era is read, since the block indexes below count from the start
		// of this list.
		m_infiniteSetGenerator.m_setObject.Clear();

		if(AssetBundleManager.Instance().useAssetBundle())
		{
			AssetBundleManager.Instance().loadAndAssignAssets((int)_era);
		}

		// E_PORTAL and E_NONE match no case, so the block counts from the previous era stay in
		// use.
		switch(_era)
		{
		case E_Era.E_JURASSIC_ERA:
			loadSetObjects(m_jurassicEraName);
			break;
		case E_Era.E_ROMAN_ERA:
			loadSetObjects(m_romanEraName);
			break;
		case E_Era.E_FUTURISTIC_ERA:
			loadSetObjects(m_FuturisticEraName);
			break;

		case E_Era.E_NEWYORKCITY_ERA:
			loadSetObjects(m_newYorkEraName);
			break;

		case E_Era.E_SVARTALFNEIM_ERA:
			loadSetObjects(m_svartlfneimEraName);
			break;
		}

		// Assigned before the switch; for E_None or E_Transition no case matches, and the
		// manager's indexes keep their old values.
		m_currSection = _section;
		switch(_section)
		{
		case E_Section.E_Portal:
			{
				// Example with counts Tutorial 2, Portal 1, Section_0 10, Section_1 8, Section_2
				// 6: Portal spans 2 to 3, Section0 3 to 13, Section1 13 to 21 and Section2 21 to
				// 27. The current index starts at each block's start.
				m_infiniteSetManager.m_startSetIndex = m_Tutorial_count;
				m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count;
				m_infiniteSetManager.m_currentsetIndex = m_Tutorial_count;
			}
			break;
		case E_Section.E_Section0:
			{
				m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count;
				m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;
				m_infiniteSetManager.m_currentsetIndex = m_Tutorial_count + m_Portal_count;
			}
			break;
		case E_Section.E_Section1:
			{
				m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;
				m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count;
				m_infiniteSetManager.m_currentsetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;
			}
			break;
		case E_Section.E_Section2:
			{
				m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count;
				m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count + m_section_2_count;
				m_infiniteSetManager.m_currentsetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count;
			}
			break;
		case E_Section.E_Tutorial:
			{
				// The tutorial block sits at the front of the list, so its range is 0 to
				// m_Tutorial_count.
				m_infiniteSetManager.m_startSetIndex = 0;
				m_infiniteSetManager.m_endSetIndex = m_Tutorial_count;
				m_infiniteSetManager.m_currentsetIndex = 0;
			}
			break;
		}
				// Set Num Of Platform In Section
		if( m_currSection != E_Section.E_Portal )
		{
			// The block size is divided as an integer before rounding, so RoundToInt changes
			// nothing, and the int overload's upper bound is exclusive. For a 24-set block the
			// call is Range(3, 4), which always gives 3; for a 10-set block both bounds are 1.
			m_infiniteSetManager.m_maxSetInSection = Random.Range(Mathf.RoundToInt((m_infiniteSetManager.m_endSetIndex - m_infiniteSetManager.m_startSetIndex)/8) ,Mathf.RoundToInt((m_infiniteSetManager.m_endSetIndex - m_infiniteSetManager.m_startSetIndex)/6));
		}
		else
		{
			// The portal block gets 0 here; changeEra sets it to 1 instead.
			m_infiniteSetManager.m_maxSetInSection = 0;
		}


		// to reset section achievement values
		EraSelection.instance.ResetAchievementCoinsDistance();
		// The saved era is updated only after the new sets and indexes are in place.
		GameInfo.Instance().setEra( _era );
		GameInfo.Instance().saveData();
	}

	public void changeEra(E_Era _era)
	{
		// Only records the target era and does not load it. Play moves to the portal block of the
		// era still saved in GameInfo, and the manager's per-section counter is then reset.
		m_nextEra = _era;
		sectionTransition( GameInfo.Instance().getEra(), E_Section.E_Portal );
		m_infiniteSetManager.m_currentSetInSection = 0;
		m_infiniteSetManager.m_maxSetInSection =1;

		if(AssetBundleManager.Instance().isDebug)
			MyDebug.Log("Change Era +  ");
	}

	// to load platforms based on the Era
	void loadSetObjects(string _plaformFile)
	{
		if(AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log(_plaformFile);
		}

		// Each call loads the same TextAsset again and reads one named block; the number returned
		// is stored as that block's set count.
		m_Tutorial_count 	= TR_xmlParser.Instance().readPlatformXml((TextAsset)Resources.Load(_plaformFile), "Tutorial");
		m_Portal_count 		= TR_xmlParser.Instance().readPlatformXml((TextAsset)Resources.Load(_plaformFile), "Portal");
		m_section_0_count 	= TR_xmlParser.Instance().readPlatformXml((TextAsset)Resources.Load(_plaformFile), "Section_0");
		m_section_1_count 	= TR_xmlParser.Instance().readPlatformXml((TextAsset)Resources.Load(_plaformFile), "Section_1");
		m_section_2_count 	= TR_xmlParser.Instance().readPlatformXml((TextAsset)Resources.Load(_plaformFile), "Section_2");
		m_transitionCount 	= TR_xmlParser.Instance().readPlatformXml((TextAsset)Resources.Load(_plaformFile), "Transition");

		// Transition sets follow the five other blocks, so their first index is the sum of the
		// counts; with counts 2, 1, 10, 8 and 6 it is 27.
		m_infiniteSetManager.m_transitionStartIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count + m_section_2_count;

		m_setCount = InfiniteSetGenerator.Instance().m_setObject.Count;

		// Every set's length is computed once for each era load.
		calculateLength();
	}

	void calculateLength()
	{
		foreach( SetObject setObj in m_infiniteSetGenerator.m_setObject )
		{
            setObj.setLength();
		}
	}

	public void setTransition(E_Section toSection_)
	{
		if(AssetBundleManager.Instance().isDebug)
			MyDebug.Log("CurrentSection : "+ m_currSection + "To Section : "+toSection_);

		// Flags the manager that a transition is active. Each branch below sets the target block's
		// range and which transition set plays, given as m_transitionStartIndex plus an offset.
		m_infiniteSetManager.m_setTransition = true;

		// Set Start Index And End index. 
		if( m_currSection == E_Section.E_Portal && toSection_ == E_Section.E_Tutorial )
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = 0;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count;

			// Portal to Tutorial uses the first transition set, offset 0.
			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 0;	
		}
		else if(m_currSection == E_Section.E_Section0 && toSection_ == E_Section.E_Tutorial)
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = 0;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 3;
		}
		else if( m_currSection == E_Section.E_Section1 && toSection_ == E_Section.E_Tutorial )
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = 0;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 3;
		}
		else if( m_currSection == E_Section.E_Tutorial && toSection_ == E_Section.E_Section0 )
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count ;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 1;
		}
		else if( m_currSection == E_Section.E_Portal && toSection_ == E_Section.E_Section0)
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			// Entering Section0 from the portal also stops bonus spawning and zeroes the object
			// generator's platform coin count.
			InfiniteObjectGenerator.instance.spawnBonus = false;
			InfiniteObjectGenerator.instance.platformCoinCount = 0;
			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count ;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 2;
		}
		else if( m_currSection == E_Section.E_Section0 && toSection_ == E_Section.E_Section1 )
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count;
			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 3;
		}
		else if( m_currSection == E_Section.E_Section1 && toSection_ == E_Section.E_Section0 )
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count ;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 4;
		}
		else if( m_currSection == E_Section.E_Section0 && toSection_ == E_Section.E_Section2 )
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count + m_section_2_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 5;
		}
		else if( m_currSection == E_Section.E_Section2 && toSection_ == E_Section.E_Section0 )
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count ;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 6;
		}
		else if( m_currSection == E_Section.E_Section1 && toSection_ == E_Section.E_Section2 )
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count + m_section_2_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 7;
		}
		else if( m_currSection == E_Section.E_Section2 && toSection_ == E_Section.E_Section1 )
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count + m_section_1_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 8;
		}
		else if( m_currSection == E_Section.E_Section0 && toSection_ == E_Section.E_Portal )
		{

			// Set to start progress bar in the middle of the object
			m_startSectionProgressBar = true;
			// Heading to the portal starts the progress bar from the distance reached now.
			m_startDistanceOfSet = DataManager.instance.getDistance();
			resetSectionProgressBar();

			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count;
			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 9;

			// Duration of Transition Set
			m_targetDistance = m_infiniteSetManager.getCurrentSetLength() * 2;
			// Example: a current set length of 60 gives a target of 120 distance units past
			// m_startDistanceOfSet.
			MyDebug.Log("TargetDistance L: "+m_targetDistance);

		}
		else if( m_currSection == E_Section.E_Section1 && toSection_ == E_Section.E_Portal )
		{
			// Set to start progress bar in the middle of the object
			m_startSectionProgressBar = true;
			m_startDistanceOfSet = DataManager.instance.getDistance();
			resetSectionProgressBar();

			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 10;

			// Duration of Transition Set
			m_targetDistance = m_infiniteSetManager.getCurrentSetLength() * 2;
			MyDebug.Log("TargetDistance L: "+m_targetDistance);
		}
		else if( m_currSection == E_Section.E_Section2 && toSection_ == E_Section.E_Portal )
		{
			// Set to start progress bar in the middle of the object
			m_startSectionProgressBar = true;
			m_startDistanceOfSet = DataManager.instance.getDistance();
			resetSectionProgressBar();

			if(AssetBundleManager.Instance().isDebug)
			{
				// Log
				MyDebug.Log(" ###DEV  m_currSection :: " + m_currSection + " and  toSection_ :: " + toSection_.ToString());
			}

			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count;

			m_infiniteSetManager.m_currentTransitionIndex = m_infiniteSetManager.m_transitionStartIndex + 11;

			// Duration of Transition Set
			m_targetDistance = m_infiniteSetManager.getCurrentSetLength() * 2;

			if(AssetBundleManager.Instance().isDebug)
				MyDebug.Log("TargetDistance L: "+m_targetDistance);
		}

		// To Debug
		if(AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log("Start Index : " + m_infiniteSetManager.m_transitionStartIndex + "\tTransition Indes : " + m_infiniteSetManager.m_currentTransitionIndex);
		}

		// Runs for every pair. When no branch matched, this rewinds whichever transition set the
		// previous call chose.
		m_infiniteSetGenerator.m_setObject[m_infiniteSetManager.m_currentTransitionIndex].setCurrentIndex(0);
		// Updated last, because every branch above compares against the section being left.
		m_currSection = toSection_;
	}
	
	public void sectionTransition(E_Era _era, E_Section _section = E_Section.E_None)
	{	
		// A portal request always goes to the portal, and Section0 moves on to Section1. Section1
		// or Portal goes to Section0, or to the tutorial when the tutorial flag is anything but 0.
		// Tutorial, Section2 and the other sections go to Section0.
		if( _section == E_Section.E_Portal )
		{
			setTransition( E_Section.E_Portal );
		}
		else if(m_currSection == E_Section.E_Section0)
		{
			setTransition(E_Section.E_Section1);
		}
		else if(m_currSection == E_Section.E_Section1 || m_currSection == E_Section.E_Portal )
		{
			if(GameInfo.Instance().getTutorial() == 0)
			{
				setTransition(E_Section.E_Section0);
			}
			else
			{
				setTransition(E_Section.E_Tutorial);
			}
		}
		else
		{	//Case : When Player comback from revival state.
			setTransition(E_Section.E_Section0);
		}
	}

	public void updateSectionProgressBar()
	{
		if( ProgressBar.Instance != null )
		{
			// The bar switches off once the distance covered since the transition began reaches
			// m_targetDistance; with a start of 500 and a target of 120 that happens at 620 or
			// beyond. Nothing changes while ProgressBar.Instance is null.
			if( (DataManager.instance.getDistance() - m_startDistanceOfSet) >= m_targetDistance )
			{
				// Not to show progress bar
				if( ProgressBar.Instance != null )
				{
					m_startSectionProgressBar = false;
				}
			}
		}
	}

	public void resetSectionProgressBar()
	{
	}

	/// <summary>
	/// Walks through eras 0 to 4 from the one after the current era, wrapping after 4, and returns
	/// the first era whose bundle status is 1. If none qualifies the loop comes back to the current
	/// era (the step wraps before the loop test, so era 0 is met too) and returns it.
	/// </summary>
	public E_Era getNextEra()
	{
		for(E_Era next = (E_Era)((int)GameInfo.Instance().getEra() + 1); next != GameInfo.Instance().getEra() ;next = (E_Era)(((int)next+1) % 5))
		{
			// Only the first value can exceed 4, when the current era is 4 and the loop starts at
			// 5; later steps already wrap with % 5.
			if((int)next > 4)
			{
				next = E_Era.E_JURASSIC_ERA;
			}

			// Only a bundle status of exactly 1 is accepted.
			if(GameInfo.Instance().getAssetBundleStatus(next) == 1 )
			{
				return next;
			}
		}
		return GameInfo.Instance().getEra();
	}

	public void resetSection()
	{
		// Leaving the portal first restores the camera's far clip plane, fades in, sets slot
		// distance 2 and centres the player.
		if( PlayerController.instance.m_isInPortal)
		{
			CameraMovement.instance.camera.farClipPlane = 240;
			CameraFade.instance.fadeIn( true );
			InfiniteObjectGenerator.instance.slotDistance = 2;
			PlayerController.instance.changeSlots(SlotPosition.Center);
			PlayerController.instance.m_isInPortal = false;
        }
        
        GameInfo.Instance().setCrystal(0);
		// If m_currSection is still Portal, this reload also runs loadEra's one-second pause.
		loadEra( GameInfo.Instance().getEra(), E_Section.E_Section0 );

        // The ranges below are written again after reset(), rather than relying on the values
        // loadEra just set.
        m_infiniteSetManager.reset();
		// Only the Jurassic era can restart in the tutorial here, and only when the tutorial flag
		// is 1; init tests the futuristic era instead.
		if( GameInfo.Instance().getEra() == E_Era.E_JURASSIC_ERA )
		{
			if(GameInfo.Instance().getTutorial() == 1)
			{
				m_infiniteSetManager.m_startSetIndex = 0;
				m_infiniteSetManager.m_endSetIndex = m_Tutorial_count;
				m_infiniteSetManager.m_currentsetIndex =  m_infiniteSetManager.m_startSetIndex;	
				m_currSection = E_Section.E_Tutorial;
				m_prevSection = E_Section.E_Section1;
				// Rewinds the block's first set so play starts from its first platform.
				m_infiniteSetGenerator.m_setObject[m_infiniteSetManager.m_currentsetIndex].setCurrentIndex(0);
			}
			else
			{
				m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count;
				m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;
				m_infiniteSetManager.m_currentsetIndex =  m_infiniteSetManager.m_startSetIndex;	
				m_currSection = E_Section.E_Section0;
				m_prevSection = E_Section.E_Section1;
				m_infiniteSetGenerator.m_setObject[m_infiniteSetManager.m_currentsetIndex].setCurrentIndex(0);
            }
		}
		else
		{
			m_infiniteSetManager.m_startSetIndex = m_Tutorial_count + m_Portal_count;
			m_infiniteSetManager.m_endSetIndex = m_Tutorial_count + m_Portal_count + m_section_0_count;
			m_infiniteSetManager.m_currentsetIndex =  m_infiniteSetManager.m_startSetIndex;	
			m_currSection = E_Section.E_Section0;
			m_prevSection = E_Section.E_Section1;
			m_infiniteSetGenerator.m_setObject[m_infiniteSetManager.m_currentsetIndex].setCurrentIndex(0);
        }
        // Drops any era change queued by changeEra.
        m_nextEra = E_Era.E_NONE;
    }

	public E_Era convertIntToEra(int value_)
	{
		// Each of 0 to 4 maps to the era with that enum value. Any other value, including 5 and 6,
		// yields E_JURASSIC_ERA rather than E_PORTAL or E_NONE.
		switch(value_)
		{
		case 0:
			return E_Era.E_JURASSIC_ERA;
		case 2:
			return E_Era.E_FUTURISTIC_ERA;
		case 1:
			return E_Era.E_ROMAN_ERA;
		case 3:
			return E_Era.E_NEWYORKCITY_ERA;
		case 4:
			return E_Era.E_SVARTALFNEIM_ERA;
		default:
			return E_Era.E_JURASSIC_ERA;
		}
	}
}
