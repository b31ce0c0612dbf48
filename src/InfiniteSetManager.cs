/*
 * Decides which set each new platform comes from. While m_setTransition is set, getPlatform plays
 * the transition set to its last platform and then returns to the start set. Otherwise it takes
 * the next platform of the current set. When that set is used up, it either picks a random set or
 * ends the section: a SectionManager transition in most sections, or loading the next era's asset
 * bundle after a portal section. Start must run after InfiniteSetGenerator and SectionManager have
 * set their instances, and reset returns the counters to the start of a run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfiniteSetManager : MonoBehaviour {
	private static InfiniteSetManager m_instance = null;
	
	/// <summary>
	/// This is the set drawn from while m_setTransition is true. getPlatform and
	/// getCurrentSetLength read it instead of m_currentsetIndex.
	/// </summary>
	public int m_currentTransitionIndex = 0;
	
	public int m_transitionStartIndex = 0;
	
	public int m_currentsetIndex = 1;
	
	public bool m_setTransition;
	
	/// <summary>
	/// m_startSetIndex is the set returned to after a transition or at a section's end. Random
	/// picks fall between it and m_endSetIndex.
	/// </summary>
	public int m_startSetIndex = 0;
	public int m_endSetIndex;
	int m_distanceCoveredOfSet = 0;
		
	InfiniteSetGenerator m_infiniteSetGenerator;
	
	SectionManager m_sectionManager;
	
	/// <summary>
	/// Counts the exhausted sets in the current section. The section ends once this count exceeds
	/// m_maxSetInSection.
	/// </summary>
	public int m_currentSetInSection = 0;

	int[] m_setInSectionRange = {1, 8}; 
	public int m_maxSetInSection = 1;
	
	int portalSetCount = 0;
	
	bool m_eraStartTrack = true;
	
	// Use this for initialization
	void Awake () {
		m_instance = this;
	}
	
	public static InfiniteSetManager Instance()
	{
		return m_instance;
	}
	
	/// <summary>
	/// The instances are fetched in Start because they are assigned in the other components' Awake,
	/// which Unity runs first.
	/// </summary>
	void Start()
	{
		m_infiniteSetGenerator = InfiniteSetGenerator.Instance();
		m_sectionManager = SectionManager.Instance();
	}
	
	public PlatformObject getPlatform()
	{
		
		if(m_setTransition)
		{
            if (AssetBundleManager.Instance().isDebug)
            {
                MyDebug.Log("Transition Index : " + m_currentTransitionIndex + "\t\tCount : " + m_infiniteSetGenerator.m_setObject[m_currentTransitionIndex].m_platformName.Count
                            + "\tCurrent : " + m_infiniteSetGenerator.m_setObject[m_currentTransitionIndex].getCurrentIndex());
            }

			// The check fires on the transition set's last platform: with 4 names, at current
			// index 3. The main set is then rewound to the start set. That last platform is still
			// returned from the transition set.
			if(m_infiniteSetGenerator.m_setObject[m_currentTransitionIndex].getCurrentIndex() + 1 >= m_infiniteSetGenerator.m_setObject[m_currentTransitionIndex].m_platformName.Count)
			{
				m_currentsetIndex = m_startSetIndex;
				
				m_infiniteSetGenerator.m_setObject[m_currentsetIndex].setCurrentIndex(0);
				
				m_setTransition = false;
			}
			
			return m_infiniteSetGenerator.getPlatform(m_currentTransitionIndex);
		}
		

		
		if(AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log("CUrrent Set Index : " + m_currentsetIndex + "\tSection : "+ m_sectionManager.m_currSection);
		}
		
		// The platform is fetched before the checks below. Those checks only choose the set for
		// the next call.
		PlatformObject l_platformObject = m_infiniteSetGenerator.getPlatform(m_currentsetIndex);
		
		// Portal Spawn 
		if(m_sectionManager.m_currSection == SectionManager.E_Section.E_Portal && m_currentSetInSection > m_maxSetInSection && m_infiniteSetGenerator.m_setObject[m_currentsetIndex].getCurrentIndex() == m_infiniteSetGenerator.m_setObject[m_currentsetIndex].m_platformName.Count)
		{
			// This runs when a portal section has gone past its set limit and the current set's
			// index equals its name count.
			CameraFade.instance.fadeIn(false);
			CameraFade.instance.shouldShowPortalText = true;
            PlayerController.instance.stopPlayerUpdate = true;
		}
		
		// An index equal to the name count marks the set as used up. Only then is a new set
		// chosen.
		if(m_infiniteSetGenerator.m_setObject[m_currentsetIndex].getCurrentIndex() == m_infiniteSetGenerator.m_setObject[m_currentsetIndex].m_platformName.Count)
		{
			// In the tutorial, any exhausted set ends the section, whatever the counter says.
			if(m_currentSetInSection > m_maxSetInSection || m_sectionManager.m_currSection == SectionManager.E_Section.E_Tutorial)
			{
				// Start Transition
				
				if(m_sectionManager.m_currSection != SectionManager.E_Section.E_Portal)
				{
                    if (AssetBundleManager.Instance().isDebug)
                    {
                        MyDebug.Log("Section Transition");
                    }

					m_sectionManager.sectionTransition(GameInfo.Instance().getEra(), SectionManager.E_Section.E_None);
				
					m_currentSetInSection  = 0;
					
					// The new limit comes from the span of set indices, using integer division.
					// For example, start 0 and end 48 gives Random.Range(6, 8), which is 6 or 7.
					// Any span under 8 yields 0.
					m_maxSetInSection = Random.Range(Mathf.RoundToInt((m_endSetIndex - m_startSetIndex)/8),Mathf.RoundToInt((m_endSetIndex - m_startSetIndex)/6));
				}
				else
				{
					MyDebug.Log("Load new Era : "+ m_sectionManager.m_nextEra);
					
					// The bundle loads only when a next era is set and bundles are in use. The
					// counters are reset either way.
					if(m_sectionManager.m_nextEra != SectionManager.E_Era.E_NONE)
					{
						if(AssetBundleManager.Instance().useAssetBundle())
						{
							MyDebug.Log("Load Asset Bundle");
							m_eraStartTrack = true;
							AssetBundleManager.Instance().loadAssetBundle(m_sectionManager.m_nextEra , SectionManager.E_Section.E_Portal);
						}
					}
					
					m_currentSetInSection  = 0;
					
					// With a limit of 1, the counter has to reach 2 before an exhausted set ends
					// the section.
					m_maxSetInSection = 1;
				}
				m_currentsetIndex = m_startSetIndex;
			}
			else
			{
				++m_currentSetInSection;
				
				// Random.Range with int bounds excludes the upper bound, so the pick runs from
				// start+1 to end-1 and never lands on the start set. The chosen set is rewound to
				// its first platform.
				m_currentsetIndex = Random.Range(m_startSetIndex + 1, m_endSetIndex);
				
				
				m_infiniteSetGenerator.m_setObject[m_currentsetIndex].setCurrentIndex(0);
			}
		}

		
		return l_platformObject;
	}
	
	IEnumerator delayPortalFlash()
	{
		// The timing runs as follows: after 1.5 s, fade in at speed 500, fade out half a second
		// later, then fade in again after another half second.
		yield return new WaitForSeconds(1.5f);
		CameraFade.instance.setFadeSpeed(500);
		CameraFade.instance.fadeIn(true);
		yield return new WaitForSeconds(0.5f);
		CameraFade.instance.fadeOut(true);
		yield return new WaitForSeconds(0.5f);
		CameraFade.instance.setFadeSpeed(500f);
		CameraFade.instance.fadeIn(true);
	}
	
	public int getCurrentSetLength()
	{
		// This reports the length of the set getPlatform is currently drawing from.
		if(m_setTransition)
		{
			return m_infiniteSetGenerator.m_setObject[m_currentTransitionIndex].getLength();
		}
		
		return m_infiniteSetGenerator.m_setObject[m_currentsetIndex].getLength();
	}
	
	public void reset()
	{
        // Leaving a portal sets the far clip plane back to 240, fades in, sets the slot distance
        // to 2 and centres the player before clearing the portal flag.
        if (PlayerController.instance.m_isInPortal)
        {
            CameraMovement.instance.camera.farClipPlane = 240f;
            CameraFade.instance.fadeIn(true);
            InfiniteObjectGenerator.instance.slotDistance = 2;
            PlayerController.instance.changeSlots(SlotPosition.Center);
            PlayerController.instance.m_isInPortal = false;

        }
		m_currentSetInSection = 0;
		// Only the current set is rewound. Other sets keep their indices, and m_currentsetIndex is
		// left unchanged.
		m_infiniteSetGenerator.m_setObject[m_currentsetIndex].setCurrentIndex(0);
		m_setTransition = false;
		m_eraStartTrack = true;
		m_sectionManager.m_currSection = SectionManager.E_Section.E_None;
		
		
	}
	
	/// <summary>
	/// Fills the pools in advance. Over two passes of every set, each entry in a set's name list
	/// asks the set for a platform and instantiates one inactive copy of that platform's prefab
	/// into the shared pool. Each entry also takes one scene object with the same local index.
	/// </summary>
	void instantiateAllObj()
	{
        if (AssetBundleManager.Instance().isDebug)
        {
            MyDebug.Log("Object Pool Count : " + InfiniteObjectManager.instance.objectsPool.Count);
        }
		
		
		for(int j = 0 ; j < 2 ;++j)
		{
			for(int i = 0 ; i < m_infiniteSetGenerator.m_setObject.Count ; ++i)
			{
                if (AssetBundleManager.Instance().isDebug)
                {
                    MyDebug.Log("i : " + i + "\tSetCount : " + m_infiniteSetGenerator.m_setObject.Count);
                }

				for(int k = 0 ; k < m_infiniteSetGenerator.m_setObject[i].m_platformName.Count ; ++k)
				{
					int l_mainPoolIndex = InfiniteSetGenerator.Instance().getObjectIndexInObjectPool(m_infiniteSetGenerator.m_setObject[i].getPlatform());
					
					// Converts the prefab's position in the platform list into its slot in the
					// manager's shared pool arrays.
					int l_primaryIndex = InfiniteObjectManager.instance.localIndexToObjectIndex(l_mainPoolIndex,ObjectType.Platform);
			    
					int l_poolIndex = InfiniteObjectManager.instance.objectPoolIndex[l_primaryIndex];
					
					InfiniteObject l_infiniteObject = null;
					
					List<InfiniteObject> l_objPool = InfiniteObjectManager.instance.objectsPool[l_primaryIndex];
					
					InfiniteObject[] l_platforms = InfiniteObjectManager.instance.platforms.ToArray();
					
                    if (AssetBundleManager.Instance().isDebug)
                    {
                        MyDebug.Log("Objects At " + l_primaryIndex + " Pool Count : " + l_objPool.Count);
                    }
					GameObject g = Instantiate(l_platforms[l_mainPoolIndex].gameObject) as GameObject;
					
					l_infiniteObject = g.GetComponent<InfiniteObject>();
					
			        InfiniteObjectManager.instance.assignParent(l_infiniteObject,ObjectType.Platform);						                      
				
				    l_infiniteObject.setLocalIndex(l_mainPoolIndex);
				
					// The copy is inserted at the pool's write position, and that position
					// advances modulo the new count. For example, 2 in a pool grown to 5 becomes
					// 3, and 4 becomes 0.
					l_objPool.Insert(l_poolIndex,l_infiniteObject);
				
					InfiniteObjectManager.instance.objectPoolIndex[l_primaryIndex] = (l_poolIndex + 1) % l_objPool.Count;	
					
					// The copy stays hidden until the pool hands it out.
					g.SetActive (false);
					
                    if (AssetBundleManager.Instance().isDebug)
                    {
                        MyDebug.Log("Objects At " + l_primaryIndex + " name : " + l_infiniteObject.name + " Pool Count : " + l_objPool.Count + " poolindex : " + (l_poolIndex + 1) % l_objPool.Count);
                    }
					
					l_platforms = null;
					
					
					// Takes a scene object with the platform's local index and hides it.
					InfiniteObject l_sceneObject = InfiniteObjectManager.instance.objectFromPool(l_mainPoolIndex, ObjectType.Scene, true);
				
					l_sceneObject.gameObject.SetActive(false);

                    l_platforms = InfiniteObjectManager.instance.scenes.ToArray();
					
                    if (AssetBundleManager.Instance().isDebug)
                    {
                        MyDebug.Log("Objects At " + l_primaryIndex + " Pool Count : " + l_objPool.Count);
                    }
				}
				
				// The set is rewound after its platforms have been requested for this pass.
				m_infiniteSetGenerator.m_setObject[i].setCurrentIndex(0);
			}
		}// j for loop end
		
	}
	
	void OnGUI()
	{
		
	}
}
