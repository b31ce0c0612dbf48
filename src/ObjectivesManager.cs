/*
 * Loads collectable objectives for each era and a list of chase objectives through XMLParser,
 * selects the active objective for the current era, and tracks completion and claiming. Start
 * creates the lists, and a coroutine fills the arrays and selects an objective half a second
 * later; the other methods need that step to have run first. checkCollectablesObjectiveStatus
 * compares per-era counts from GameInfo against each objective's requirements, marks met ones
 * Completed, reports them and selects the next objective, which is announced through
 * m_eraObjectiveSetDelegate. Claiming turns a Completed objective into Claimed, pays its reward
 * into GameInfo and writes each status change back through the parser.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ObjectivesManager : MonoBehaviour {
	/// <summary>
	/// Static callbacks assigned from outside this class. Each one is checked for null before use,
	/// and a null one is only logged.
	/// </summary>
	public static IngameObjectiveController.EraObjectiveSetDelegate m_eraObjectiveSetDelegate = null;
	public static IngameObjectiveController.ObjectiveCompletedDelegate m_ObjectiveCompletedDelegate = null;
	private XMLParser m_myXMLParser;
	/// <summary>
	/// One objective array per era, filled by initiateObjectives. Positions in these arrays are
	/// what the parser status calls and the m_XXObjectiveID fields refer to.
	/// </summary>
	private CollectableObjective[] m_JECollectableObjective;
	private CollectableObjective[] m_FECollectableObjective;
	private CollectableObjective[] m_RECollectableObjective;
	private CollectableObjective[] m_NECollectableObjective;
	private CollectableObjective[] m_SECollectableObjective;
	private ChaseObjective[] m_ChaseObjective;
	private SectionManager.E_Era m_currentEra;

	public CollectablesProbability m_collectionProbability;

	/// <summary>
	/// For each era, the array index (not the objctvID) of the selected objective, as chosen by
	/// getCurrentCollectableObjectiveID.
	/// </summary>
	private int m_JEObjectiveID;
	private int m_FEObjectiveID;
	private int m_REObjectiveID;
	private int m_NEObjectiveID;
	private int m_SEObjectiveID;
	/// <summary>
	/// Index into m_ChaseObjective. getCurrentChaseID updates it and checkChaseObjectives reads it.
	/// </summary>
	private int m_chaseObjectiveID;

	/// <summary>
	/// Indexes of the collectable kinds that the selected objective requires (count above 0) and
	/// does not require (count exactly 0). setObjectiveCollectables rebuilds both lists.
	/// </summary>
	private List<int> m_ObjctvCollectables;
	private List<int> m_NonObjctvCollectables;
	/// <summary>
	/// objctvIDs that became Completed during the latest getClearedObjectives pass.
	/// </summary>
	private List<int> m_ObjectivesCleared;
	/// <summary>
	/// objctvID of the selected objective; it stays -1 until setRandomObjective first runs.
	/// </summary>
	private int m_currentObjeciveId = -1;
	private int m_TotalCollectableCount;
	/// <summary>
	/// Set once getCurrentChaseID finds no InProgress chase objective. Nothing in this class sets
	/// it back to false.
	/// </summary>
	private bool m_isChaseObctvCompleted;


	/// <summary>
	/// The first instance registers itself here; later instances leave the static unchanged.
	/// </summary>
	public static ObjectivesManager Instatnce= null;

	private void Awake(){
		if(Instatnce == null){
			Instatnce = this;
		}
	}


	// Use this for initialization
	void Start () {
		m_ObjctvCollectables = new List<int>();
		m_NonObjctvCollectables = new List<int>();
		m_ObjectivesCleared = new List<int>();
		m_currentEra = GameInfo.Instance().getEra();
		// The coroutine is started by its string name, so the method must keep exactly the name
		// startInitiation.
		StartCoroutine ("startInitiation");
	}

	IEnumerator startInitiation()
	{
		m_myXMLParser = new XMLParser();
		// Objective data is loaded, and an objective selected, only after this half-second delay.
		yield return new WaitForSeconds(0.5f);
		initiateObjectives();
		setRandomObjective();
		yield return new WaitForSeconds(0.05f);
	}



	private void initiateObjectives()
	{
		// Fills the public probability field through the ref argument before the objective arrays
		// are loaded.
		m_myXMLParser.getCollectableProb(ref m_collectionProbability);

		//      JE Objectives
		m_myXMLParser.getCollectableObjectives( ref  m_JECollectableObjective, SectionManager.E_Era.E_JURASSIC_ERA);
		m_myXMLParser.getCollectableObjectives( ref  m_FECollectableObjective, SectionManager.E_Era.E_FUTURISTIC_ERA);
		m_myXMLParser.getCollectableObjectives( ref  m_RECollectableObjective, SectionManager.E_Era.E_ROMAN_ERA);
		m_myXMLParser.getCollectableObjectives( ref  m_NECollectableObjective, SectionManager.E_Era.E_NEWYORKCITY_ERA);
		m_myXMLParser.getCollectableObjectives( ref  m_SECollectableObjective, SectionManager.E_Era.E_SVARTALFNEIM_ERA);
		m_myXMLParser.getChaseObjectives(ref m_ChaseObjective);
	}

	private void debugCheck()
	{
		MyDebug.Log("m_JECollectableObjective.Count= "+ m_JECollectableObjective.Length);
		for(int i= 0; i < m_JECollectableObjective.Length ; i++)
		{
			MyDebug.Log("m_JECollectableObjective[i].objctvID= "+m_JECollectableObjective[i].objctvID);
			MyDebug.Log("m_JECollectableObjective[i].objctvName= "+m_JECollectableObjective[i].objctvName);
			MyDebug.Log("m_JECollectableObjective[i].objctvTxt= "+m_JECollectableObjective[i].objctvTxt);
			MyDebug.Log("m_JECollectableObjective[i].objctvRewardType= "+m_JECollectableObjective[i].objctvRewardType);
			MyDebug.Log("m_JECollectableObjective[i].objctvRewardAmount= "+m_JECollectableObjective[i].objctvRewardAmount);
			MyDebug.Log("m_JECollectableObjective[i].objctvStatus= "+m_JECollectableObjective[i].objctvStatus);
			MyDebug.Log("m_JECollectableObjective[i].collectableCounts.Length"+m_JECollectableObjective[i].collectableCounts.Length);
			for(int j= 0; j<m_JECollectableObjective[i].collectableCounts.Length ;j++)
			{
				MyDebug.Log("m_JECollectableObjective[i].collectableCounts["+j+"]= "+m_JECollectableObjective[i].collectableCounts[j]);
			}
		}
	}



	/// <summary>
	/// The selection is deterministic. It takes the first InProgress objective of the current era,
	/// or index 0 if there is none, rebuilds the collectable lists and passes the objective's
	/// objctvID to listeners. An era outside the five cases leaves all state unchanged but still
	/// sends the previous m_currentObjeciveId.
	/// </summary>
	public void setRandomObjective()
	{
		MyDebug.Log("=========================>>setRandomObjective");
		m_currentEra = GameInfo.Instance().getEra();
		switch(m_currentEra)
		{
		case SectionManager.E_Era.E_JURASSIC_ERA:
			m_JEObjectiveID = getCurrentCollectableObjectiveID(ref m_JECollectableObjective);
			setObjectiveCollectables(ref m_JECollectableObjective, m_JEObjectiveID);
			m_currentObjeciveId = getCurrentObjectiveId(ref m_JECollectableObjective, m_JEObjectiveID);
			break;
		case SectionManager.E_Era.E_ROMAN_ERA:
			m_REObjectiveID = getCurrentCollectableObjectiveID(ref m_RECollectableObjective);
			setObjectiveCollectables(ref m_RECollectableObjective, m_REObjectiveID);
			m_currentObjeciveId = getCurrentObjectiveId(ref m_RECollectableObjective, m_REObjectiveID);
			break;
		case SectionManager.E_Era.E_FUTURISTIC_ERA:
			m_FEObjectiveID = getCurrentCollectableObjectiveID(ref m_FECollectableObjective);
			setObjectiveCollectables(ref m_FECollectableObjective, m_FEObjectiveID);
			m_currentObjeciveId = getCurrentObjectiveId(ref m_FECollectableObjective, m_FEObjectiveID);
			break;
		case SectionManager.E_Era.E_NEWYORKCITY_ERA:
			m_NEObjectiveID = getCurrentCollectableObjectiveID(ref m_NECollectableObjective);
			setObjectiveCollectables(ref m_NECollectableObjective, m_NEObjectiveID);
			m_currentObjeciveId = getCurrentObjectiveId(ref m_NECollectableObjective, m_NEObjectiveID);
			break;
		case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
			m_SEObjectiveID = getCurrentCollectableObjectiveID(ref m_SECollectableObjective);
			setObjectiveCollectables(ref m_SECollectableObjective, m_SEObjectiveID);
			m_currentObjeciveId = getCurrentObjectiveId(ref m_SECollectableObjective, m_SEObjectiveID);
			break;
		default:
			break;
		}

		if(m_eraObjectiveSetDelegate != null)
		{
			m_eraObjectiveSetDelegate(m_currentObjeciveId);
		}
		else{
			MyDebug.Log("m_eraObjectiveSetDelegate is null");
		}
	}

	/// <summary>
	/// Maps an array index to the stored objctvID; the index must lie inside the array.
	/// </summary>
	public int getCurrentObjectiveId(ref CollectableObjective[] _struct, int _objectiveID){
		return _struct[_objectiveID].objctvID;
	}


	private void setObjectiveCollectables(ref CollectableObjective[] _struct,int _objectiveID)
	{
		if(m_ObjctvCollectables != null)
		{
			m_ObjctvCollectables.Clear();
		}
		if(m_NonObjctvCollectables != null)
		{
			m_NonObjctvCollectables.Clear();
		}
		// Example: counts {3,0,2} give required {0,2}, not required {1} and a total of 3. A
		// negative count goes into neither list but still counts toward the total.
		m_TotalCollectableCount = _struct[_objectiveID].collectableCounts.Length;
		for(int i= 0; i<_struct[_objectiveID].collectableCounts.Length; i++)
		{
			if(_struct[_objectiveID].collectableCounts[i] > 0)
			{
				m_ObjctvCollectables.Add(i);
				MyDebug.Log(" HBK HBK m_ObjctvCollectables"+i);
			}
			else if(_struct[_objectiveID].collectableCounts[i] == 0)
			{
				m_NonObjctvCollectables.Add(i);
				MyDebug.Log(" HBK HBK m_NonObjctvCollectables"+i);
			}
		}
	}

	/// <summary>
	/// Returns the first InProgress index. If there is none it returns 0, so an era whose
	/// objectives are all Completed or Claimed falls back to its first entry.
	/// </summary>
	private int getCurrentCollectableObjectiveID(ref CollectableObjective[] _Struct)
	{
		for(int i=0; i<_Struct.Length;i++)
		{
			if(_Struct[i].objctvStatus == "InProgress")
			{
				return i;
			}
		}
		return 0;
	}


	/// <summary>
	/// Checks only the current era's array, against that era's counts from GameInfo.
	/// </summary>
	public void checkCollectablesObjectiveStatus()
	{
		m_currentEra = GameInfo.Instance().getEra();
		switch(m_currentEra)
		{
		case SectionManager.E_Era.E_JURASSIC_ERA:
			// Declared in the first case and reused in the others, because all sections of a
			// switch share one scope.
			int[] m_currentCollectablesCnt = GameInfo.Instance().getCollectablesCountForEra(m_currentEra);
			getClearedObjectives(ref m_JECollectableObjective, m_currentCollectablesCnt);
			break;
		case SectionManager.E_Era.E_ROMAN_ERA:
			m_currentCollectablesCnt = GameInfo.Instance().getCollectablesCountForEra(m_currentEra);
			getClearedObjectives(ref m_RECollectableObjective, m_currentCollectablesCnt);
			break;
		case SectionManager.E_Era.E_FUTURISTIC_ERA:
			m_currentCollectablesCnt = GameInfo.Instance().getCollectablesCountForEra(m_currentEra);
			getClearedObjectives(ref m_FECollectableObjective, m_currentCollectablesCnt);
			break;
		case SectionManager.E_Era.E_NEWYORKCITY_ERA:
			m_currentCollectablesCnt = GameInfo.Instance().getCollectablesCountForEra(m_currentEra);
			getClearedObjectives(ref m_NECollectableObjective, m_currentCollectablesCnt);
			break;
		case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
			m_currentCollectablesCnt = GameInfo.Instance().getCollectablesCountForEra(m_currentEra);
			getClearedObjectives(ref m_SECollectableObjective, m_currentCollectablesCnt);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Only entries that are InProgress or Completed are tested. An objective is met when every
	/// collectable kind has a current count at least equal to its requirement: requirements {3,0,2}
	/// with counts {4,1,2} pass all three checks, so the tally reaches 3. _CurrentCollectablesCnt
	/// must have at least as many entries as collectableCounts.
	/// </summary>
	private void getClearedObjectives(ref CollectableObjective[] _Struct, int[] _CurrentCollectablesCnt)
	{
		int tempCollectableCountCheck = 0;
		if(m_ObjectivesCleared != null)
		{
			m_ObjectivesCleared.Clear();
		}

		for(int i=0;i< _Struct.Length; i++)
		{
			if(_Struct[i].objctvStatus == "InProgress" || _Struct[i].objctvStatus == "Completed")
			{
				for(int j= 0; j < _Struct[i].collectableCounts.Length ; j++)
				{
					if(_CurrentCollectablesCnt[j] >= _Struct[i].collectableCounts[j])
					{
						tempCollectableCountCheck++;
					}
				}

				if(tempCollectableCountCheck >= _Struct[i].collectableCounts.Length){
					// A met InProgress objective is reported, recorded, saved as Completed, and a
					// new objective is selected. A met objective that is already Completed is left
					// as it is.
					if(_Struct[i].objctvStatus == "InProgress")
					{
						if(m_ObjectiveCompletedDelegate != null)
						{
							m_ObjectiveCompletedDelegate(_Struct[i].objctvID);
						}
						else{
							MyDebug.Log("m_ObjectiveCompletedDelegate is null");
						}
						m_ObjectivesCleared.Add(_Struct[i].objctvID);
						_Struct[i].objctvStatus = "Completed";
						m_myXMLParser.setCollectableObjectivesStatus( m_currentEra, i,E_ObjectiveStatus.E_Completed,E_ObjectiveType.E_Collectable);
						// Runs inside the loop, so the selection and the collectable lists are
						// rebuilt once for each objective completed in this pass. Because the
						// status has already changed, the next InProgress entry is the one picked.
						setRandomObjective();
					}
				}
				else{
					// An unmet objective is set and saved as InProgress, including one that was
					// previously Completed.
					_Struct[i].objctvStatus = "InProgress";
					m_myXMLParser.setCollectableObjectivesStatus( m_currentEra, i,E_ObjectiveStatus.E_InProgress,E_ObjectiveType.E_Collectable);
				}
				// The tally is shared across loop iterations, so it must be reset before the next
				// entry.
				tempCollectableCountCheck = 0;
			}
		}
	}



	IEnumerator showObjectiveCleared()
	{
		int cnt= 0;

		while(  cnt >  m_ObjectivesCleared.Count)
		{
			cnt++;
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(0.05f);
	}


	/// <summary>
	/// Uses the stored m_chaseObjectiveID, so getCurrentChaseID must already point it at the
	/// current entry. When the distance reaches that entry's chaseDistance while it is InProgress,
	/// the entry becomes Completed and is saved. Then getCurrentCompletedChaseID scans again:
	/// completing index 2 while index 3 is InProgress gives 3 - 1 = 2.
	/// </summary>
	public void checkChaseObjectives(int _ChaseDist)
	{
		if(_ChaseDist >= m_ChaseObjective[m_chaseObjectiveID].chaseDistance && m_ChaseObjective[m_chaseObjectiveID].objctvStatus == "InProgress")
		{
			m_ChaseObjective[m_chaseObjectiveID].objctvStatus = "Completed";
			m_myXMLParser.setCollectableObjectivesStatus( m_currentEra, m_chaseObjectiveID,E_ObjectiveStatus.E_Completed,E_ObjectiveType.E_Chase);
			if(m_ObjectiveCompletedDelegate != null)
			{
				m_ObjectiveCompletedDelegate(m_ChaseObjective[getCurrentCompletedChaseID()].objctvID);
			}
			else{
				MyDebug.Log("m_ObjectiveCompletedDelegate is null");
			}
		}
	}


	/// <summary>
	/// Routes the claim by ID range. A collectable claim also re-runs the completion check for the
	/// current era, which may mark objectives and select a new one; a chase claim does not.
	/// </summary>
	public bool clameObjectiveForID(int _objectiveID)
	{
		bool status = false;
		switch(getObjectiveTypeForID(_objectiveID))
		{
		case E_ObjectiveType.E_Collectable:
			status = claimCollectableObjective(_objectiveID);
			checkCollectablesObjectiveStatus();
			return status;
		case E_ObjectiveType.E_Chase:
			status = claimChaseObjective(_objectiveID);
			return status;
		}
		return false;
	}

	/// <summary>
	/// Linear search by objctvID; an unknown ID returns false and changes nothing. int.Parse throws
	/// if the reward amount text is not an integer.
	/// </summary>
	private bool claimChaseObjective(int _ObjectiveID)
	{
		for (int i=0; i< m_ChaseObjective.Length; i++)
		{
			if(m_ChaseObjective[i].objctvID == _ObjectiveID) {
				m_ChaseObjective[i].objctvStatus = "Claimed";
				addRewards(m_ChaseObjective[i].objctvRewardType, int.Parse(m_ChaseObjective[i].objctvRewardAmount));
				m_myXMLParser.setCollectableObjectivesStatus( SectionManager.E_Era.E_JURASSIC_ERA, i,E_ObjectiveStatus.E_Claimed,E_ObjectiveType.E_Chase);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Finds the era by ID range, then the entry by objctvID. The &amp;&amp; chain short-circuits
	/// in order: the ID must match, the objective must be Completed, and only then does GameInfo
	/// deduct the required collectables, so a failed status check never spends counts. Any failed
	/// entry continues the search, and the method ends with false if nothing succeeds.
	/// </summary>
	private bool claimCollectableObjective(int _ObjectiveID)
	{
		switch(getEraForObjectiveID(_ObjectiveID))
		{
		case SectionManager.E_Era.E_JURASSIC_ERA:
			for (int i=0; i< m_JECollectableObjective.Length; i++){
				if(m_JECollectableObjective[i].objctvID == _ObjectiveID && canClaimObjective(ref m_JECollectableObjective[i]) && GameInfo.Instance().decreaseCollectableCountsOnClaim(SectionManager.E_Era.E_JURASSIC_ERA, m_JECollectableObjective[i].collectableCounts))
				{
					m_JECollectableObjective[i].objctvStatus = "Claimed";
					addRewards(m_JECollectableObjective[i].objctvRewardType, int.Parse(m_JECollectableObjective[i].objctvRewardAmount));
					m_myXMLParser.setCollectableObjectivesStatus(SectionManager.E_Era.E_JURASSIC_ERA, i,E_ObjectiveStatus.E_Claimed,E_ObjectiveType.E_Collectable);
					return true;
				}
			}
			break;
			
		case SectionManager.E_Era.E_ROMAN_ERA:
			for (int i=0; i< m_RECollectableObjective.Length; i++){
				if(m_RECollectableObjective[i].objctvID == _ObjectiveID && canClaimObjective(ref m_RECollectableObjective[i]) && GameInfo.Instance().decreaseCollectableCountsOnClaim(SectionManager.E_Era.E_ROMAN_ERA, m_RECollectableObjective[i].collectableCounts))
				{
					m_RECollectableObjective[i].objctvStatus = "Claimed";
					addRewards(m_RECollectableObjective[i].objctvRewardType, int.Parse(m_RECollectableObjective[i].objctvRewardAmount));
					m_myXMLParser.setCollectableObjectivesStatus(SectionManager.E_Era.E_ROMAN_ERA, i,E_ObjectiveStatus.E_Claimed,E_ObjectiveType.E_Collectable);
					return true;
				}
			}
			break;

		case SectionManager.E_Era.E_FUTURISTIC_ERA:
			for (int i=0; i< m_FECollectableObjective.Length; i++){
				if(m_FECollectableObjective[i].objctvID == _ObjectiveID && canClaimObjective(ref m_FECollectableObjective[i]) && GameInfo.Instance().decreaseCollectableCountsOnClaim(SectionManager.E_Era.E_FUTURISTIC_ERA, m_FECollectableObjective[i].collectableCounts))
				{
					m_FECollectableObjective[i].objctvStatus = "Claimed";
					addRewards(m_FECollectableObjective[i].objctvRewardType, int.Parse(m_FECollectableObjective[i].objctvRewardAmount));
					m_myXMLParser.setCollectableObjectivesStatus(SectionManager.E_Era.E_FUTURISTIC_ERA, i,E_ObjectiveStatus.E_Claimed,E_ObjectiveType.E_Collectable);
					return true;
				}
			}
			break;

		case SectionManager.E_Era.E_NEWYORKCITY_ERA:
			for (int i=0; i< m_NECollectableObjective.Length; i++){
				if(m_NECollectableObjective[i].objctvID == _ObjectiveID && canClaimObjective(ref m_NECollectableObjective[i]) && GameInfo.Instance().decreaseCollectableCountsOnClaim(SectionManager.E_Era.E_NEWYORKCITY_ERA, m_NECollectableObjective[i].collectableCounts))
				{
					m_NECollectableObjective[i].objctvStatus = "Claimed";
					addRewards(m_NECollectableObjective[i].objctvRewardType, int.Parse(m_NECollectableObjective[i].objctvRewardAmount));
					m_myXMLParser.setCollectableObjectivesStatus(SectionManager.E_Era.E_NEWYORKCITY_ERA, i,E_ObjectiveStatus.E_Claimed,E_ObjectiveType.E_Collectable);
					return true;
				}
			}
			break;

		case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
			for (int i=0; i< m_SECollectableObjective.Length; i++){
				if(m_SECollectableObjective[i].objctvID == _ObjectiveID && canClaimObjective(ref m_SECollectableObjective[i]) && GameInfo.Instance().decreaseCollectableCountsOnClaim(SectionManager.E_Era.E_SVARTALFNEIM_ERA, m_SECollectableObjective[i].collectableCounts))
				{
					m_SECollectableObjective[i].objctvStatus = "Claimed";
					addRewards(m_SECollectableObjective[i].objctvRewardType, int.Parse(m_SECollectableObjective[i].objctvRewardAmount));
					m_myXMLParser.setCollectableObjectivesStatus(SectionManager.E_Era.E_SVARTALFNEIM_ERA, i,E_ObjectiveStatus.E_Claimed,E_ObjectiveType.E_Collectable);
					return true;
				}
			}
			break;

		default:
			break;
		}
		return false;
	}

	/// <summary>
	/// Coins passes the amount to setTotalCoins, and Diamond adds the amount to the current diamond
	/// count. Any other reward type changes nothing, but the data is saved either way.
	/// </summary>
	private void addRewards(string reward, int count)
	{
		if (reward == "Coins")
			GameInfo.Instance().setTotalCoins(count);
		else if(reward == "Diamond")
		{
			GameInfo.Instance().setDiamond(GameInfo.Instance().getDiamond() + count);
		}
		GameInfo.Instance().saveData();
	}



	/// <summary>
	/// Once no chase is InProgress, getCurrentChaseID returns the last index, so this then gives
	/// the last entry's distance.
	/// </summary>
	public int getChaseDistForCurrentChaseID()
	{
		int id = getCurrentChaseID();
		return m_ChaseObjective[id].chaseDistance;
	}

	/// <summary>
	/// Returns the first InProgress entry. With none, the loop reaches the last index and marks all
	/// chases done. Example: statuses {Completed, InProgress, InProgress} return 1. With an empty
	/// array the field keeps its previous value.
	/// </summary>
	public int getCurrentChaseID()
	{
		for(int i =0; i< m_ChaseObjective.Length;i++)
		{
			if(m_ChaseObjective[i].objctvStatus == "InProgress")
			{
				m_chaseObjectiveID = i;
				break;
			}
			else if(i == m_ChaseObjective.Length -1)
			{
				m_chaseObjectiveID = i;
				m_isChaseObctvCompleted = true;
			}

		}
		return m_chaseObjectiveID;
	}

	public bool isChaseObjectivesComleted()
	{
		return m_isChaseObctvCompleted;
	}

	/// <summary>
	/// Steps back one from the current InProgress entry to the one just finished. When nothing is
	/// InProgress, the last index is returned unchanged. The result is clamped at 0, so if entry 0
	/// is still InProgress it returns 0.
	/// </summary>
	public int getCurrentCompletedChaseID()
	{
		int currentID = getCurrentChaseID();
		if(m_ChaseObjective[currentID].objctvStatus == "InProgress")
		{
			currentID--;
		}

		if(currentID < 0){
			currentID = 0;
		}
		return currentID;
	}
	
	public int getTotalCollectableCount()
	{
		return m_TotalCollectableCount;
	}

	/// <summary>
	/// Returns the same list objects that setObjectiveCollectables clears and refills on the next
	/// selection.
	/// </summary>
	public List<int> getObjectiveCollectables()
	{
		return m_ObjctvCollectables;
	}

	public List<int> getNonObjectiveCollectables()
	{
		return m_NonObjctvCollectables;
	}

	/// <summary>
	/// Returns the array index, not the objctvID; an era outside the five cases gives 0.
	/// </summary>
	public int geetCurrentObjectiveID()
	{
		m_currentEra = GameInfo.Instance().getEra();
		switch(m_currentEra)
		{
		case SectionManager.E_Era.E_JURASSIC_ERA:
			return m_JEObjectiveID;
			
		case SectionManager.E_Era.E_ROMAN_ERA:
			return m_REObjectiveID;

		case SectionManager.E_Era.E_FUTURISTIC_ERA:
			return m_FEObjectiveID;

		case SectionManager.E_Era.E_NEWYORKCITY_ERA:
			return m_NEObjectiveID;

		case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
			return m_SEObjectiveID;

		default:
			return 0;
		}
	}


	/// <summary>
	/// Tests each era's ID span, from its first entry's objctvID to its last, in the order SE, FE,
	/// RE, NE, JE. Every array needs at least one entry. Any ID outside all spans falls back to
	/// Jurassic. Example: if Roman IDs run 11 to 15, ID 13 resolves to Roman unless an
	/// earlier-tested span also covers it.
	/// </summary>
	public SectionManager.E_Era getEraForObjectiveID(int _ObjectiveID)
	{
		int tempMax = m_SECollectableObjective.Length - 1;
		if(_ObjectiveID >= m_SECollectableObjective[0].objctvID && _ObjectiveID <= m_SECollectableObjective[tempMax].objctvID)
		{
			return SectionManager.E_Era.E_SVARTALFNEIM_ERA;
		}

		tempMax = m_FECollectableObjective.Length - 1;
		if(_ObjectiveID >= m_FECollectableObjective[0].objctvID && _ObjectiveID <= m_FECollectableObjective[tempMax].objctvID)
		{
			return SectionManager.E_Era.E_FUTURISTIC_ERA;
		}

		tempMax = m_RECollectableObjective.Length - 1;
		if(_ObjectiveID >= m_RECollectableObjective[0].objctvID && _ObjectiveID <= m_RECollectableObjective[tempMax].objctvID)
		{
			return SectionManager.E_Era.E_ROMAN_ERA;
		}

		tempMax = m_NECollectableObjective.Length - 1;
		if(_ObjectiveID >= m_NECollectableObjective[0].objctvID && _ObjectiveID <= m_NECollectableObjective[tempMax].objctvID)
		{
			return SectionManager.E_Era.E_NEWYORKCITY_ERA;
		}

		tempMax = m_JECollectableObjective.Length - 1;
		if(_ObjectiveID >= m_JECollectableObjective[0].objctvID && _ObjectiveID <= m_JECollectableObjective[tempMax].objctvID)
		{
			return SectionManager.E_Era.E_JURASSIC_ERA;
		}
		return SectionManager.E_Era.E_JURASSIC_ERA;
	}

	/// <summary>
	/// Walks all five arrays together, bounded by the Jurassic length, so every other array needs
	/// at least that many entries. An ID that matches nothing returns the first Jurassic entry.
	/// </summary>
	public CollectableObjective getCollectableObjectiveForID(int _ObjectiveID)
	{
		for(int i=0;i< m_JECollectableObjective.Length;i++)
		{
			if(m_JECollectableObjective[i].objctvID == _ObjectiveID)
			{
				return m_JECollectableObjective[i];
			}

			if(m_FECollectableObjective[i].objctvID == _ObjectiveID)
			{
				return m_FECollectableObjective[i];
			}

			if(m_RECollectableObjective[i].objctvID == _ObjectiveID)
			{
				return m_RECollectableObjective[i];
			}

			if(m_NECollectableObjective[i].objctvID == _ObjectiveID)
			{
				return m_NECollectableObjective[i];
			}

			if(m_SECollectableObjective[i].objctvID == _ObjectiveID)
			{
				return m_SECollectableObjective[i];
			}
		}
		return m_JECollectableObjective[0];
	}

	/// <summary>
	/// Turns the ID into an offset from the first chase objctvID and clamps it to the array.
	/// Example: with first ID 26, ID 28 gives index 2 and ID 20 gives index 0.
	/// </summary>
	public ChaseObjective getChaseObjective(int _objectiveID)
	{
		int index = _objectiveID - m_ChaseObjective[0].objctvID ;
		if(index < 0)
			index = 0 ;
		else if(index >= m_ChaseObjective.Length)
			index = m_ChaseObjective.Length - 1 ;

		return m_ChaseObjective[index];
	}

	/// <summary>
	/// Any ID up to the total number of collectable objectives counts as collectable, and every
	/// higher ID as chase. Example: with five eras of 5 objectives each, IDs up to 25 are
	/// collectable and 26 onward are chase.
	/// </summary>
	public E_ObjectiveType getObjectiveTypeForID(int _ObjectiveID)
	{
		int max = m_JECollectableObjective.Length + m_FECollectableObjective.Length + m_RECollectableObjective.Length+ m_NECollectableObjective.Length + m_SECollectableObjective.Length;
		if(_ObjectiveID <= max)
		{
			return E_ObjectiveType.E_Collectable;
		}
		return E_ObjectiveType.E_Chase;
	}

	/// <summary>
	/// Only Completed qualifies. InProgress and already Claimed objectives are refused, so a
	/// claimed objective cannot pay out a second time.
	/// </summary>
	public bool canClaimObjective(ref CollectableObjective _Objective)
	{
		if(_Objective.objctvStatus == "Completed")
		{
			return true;
		}
		return false;
	}
}
