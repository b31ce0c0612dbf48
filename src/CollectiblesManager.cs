/*
 * Picks and spawns one collectable prefab under a given placeholder, choosing from the list for
 * GameInfo's current era. SpawnCollectables turns ObjectivesManager's occurrence percentages into
 * random thresholds, clears InfiniteObjectGenerator's spawn flag, and returns early in the
 * tutorial. selectCollectableForSpawning then chooses between ObjectivesManager's objective and
 * non-objective index lists and instantiates the prefab at that index of the era list. Each era
 * list must be ordered so those indices select the intended prefabs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class CollectiblesManager : MonoBehaviour {

    public static CollectiblesManager instance = null;
    
    /// <summary>
    /// One prefab list per era, indexed by the collectable indices ObjectivesManager returns.
    /// </summary>
    public List<GameObject> m_JECollectablesList= new List<GameObject>();
    public List<GameObject> m_RECollectablesList = new List<GameObject>();
    public List<GameObject> m_NECollectablesList = new List<GameObject>();
    public List<GameObject> m_FECollectablesList = new List<GameObject>();
    public List<GameObject> m_SECollectablesList = new List<GameObject>();

    /// <summary>
    /// Thresholds compared against Random.value, computed as 1 minus the percentage over 100. A
    /// higher percentage gives a lower threshold and a likelier pick.
    /// </summary>
    private float OccuranceProbabilityOfObjectiveColectibles;
    private float OccuranceProbabilityOfRemainigColectibles;

    private SectionManager.E_Era m_currentEra;
    void Awake()
    {
        instance = this;
    }
	void Start () {
      
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void SpawnCollectables(GameObject collectableObjPlaceHolder)
    {
           MyDebug.Log(" 3333 OccurancceProbabilityOfObjectivesCollectables :: " + ObjectivesManager.Instatnce.m_collectionProbability.OccurancceProbabilityOfObjectivesCollectables
            + " OccurancceProbabilityOfNonObjectivesCollectables::  " + ObjectivesManager.Instatnce.m_collectionProbability.OccurancceProbabilityOfNonObjectivesCollectables);
        // With a float percentage of 30, the threshold is 1 - 0.3 = 0.7, and Random.value exceeds
        // it about 30% of the time.
        OccuranceProbabilityOfObjectiveColectibles = (1-(ObjectivesManager.Instatnce.m_collectionProbability.OccurancceProbabilityOfObjectivesCollectables/100));
        OccuranceProbabilityOfRemainigColectibles = (1-(ObjectivesManager.Instatnce.m_collectionProbability.OccurancceProbabilityOfNonObjectivesCollectables/100));
        
        // The flag is cleared before the tutorial check, so it is cleared even when nothing
        // spawns.
        InfiniteObjectGenerator.instance.m_ShouldCOllectablesGenerate = false;

        if(GameInfo.Instance().getTutorial() == 1)
        {
            return;
        }

         m_currentEra = GameInfo.Instance().getEra();
         // An era without a case here spawns nothing.
         switch (m_currentEra) 
         {
             case SectionManager.E_Era.E_JURASSIC_ERA:
                 {
                     selectCollectableForSpawning(m_JECollectablesList, collectableObjPlaceHolder);
                     
                       break;
                 }
             case SectionManager.E_Era.E_ROMAN_ERA:
                 {
                     selectCollectableForSpawning(m_RECollectablesList, collectableObjPlaceHolder);
                   
                       break;
                 }
             case SectionManager.E_Era.E_FUTURISTIC_ERA:
                 {
                     MyDebug.Log(" 4444 E_FUTURISTIC_ERA :: " + m_FECollectablesList + collectableObjPlaceHolder.name);
                     selectCollectableForSpawning(m_FECollectablesList, collectableObjPlaceHolder);
                  
                       break;
                 }
             case SectionManager.E_Era.E_NEWYORKCITY_ERA:
                 {
                     selectCollectableForSpawning(m_NECollectablesList, collectableObjPlaceHolder);
                    
                       break;
                 }
             case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
                 {
                     selectCollectableForSpawning(m_SECollectablesList, collectableObjPlaceHolder);
                        break;
                 }
         }
	}
   
    void selectCollectableForSpawning(List<GameObject> _listOfCollectables,GameObject collectableObjPlaceHolder)
    {
        List<int> tmp_ObjectvieCollectablesIndex = new List<int>();
         if(tmp_ObjectvieCollectablesIndex != null){
            tmp_ObjectvieCollectablesIndex.Clear();
        }
        tmp_ObjectvieCollectablesIndex = ObjectivesManager.Instatnce.getObjectiveCollectables();
        
        List<int> tmp_ObjectvieNonCollectablesIndex = new List<int>();
        if (tmp_ObjectvieNonCollectablesIndex != null)
        {
            tmp_ObjectvieNonCollectablesIndex.Clear();
        }
        tmp_ObjectvieNonCollectablesIndex = ObjectivesManager.Instatnce.getNonObjectiveCollectables();
        int totalCollectableCount = ObjectivesManager.Instatnce.getTotalCollectableCount();

        float randomValue = UnityEngine.Random.value;
        MyDebug.Log("HBK rabd randomValue ;;  "+randomValue+" OccuranceProbabilityOfObjectiveColectibles :: "+OccuranceProbabilityOfObjectiveColectibles);
        MyDebug.Log(" HHHHHHHH tmp_ObjectvieCollectablesIndex.Count ::  " + tmp_ObjectvieCollectablesIndex.Count + "  tmp_ObjectvieNonCollectablesIndex.Count ::  " + tmp_ObjectvieNonCollectablesIndex.Count);
        // If every collectable is an objective one, the chance roll is skipped and any of the
        // first totalCollectableCount prefabs is chosen uniformly.
        if (tmp_ObjectvieCollectablesIndex.Count != totalCollectableCount)
        {
            // The objective branch is taken when the roll beats the threshold. Whichever branch
            // runs needs its index list non-empty, because Random.Range(0, 0) returns 0 and
            // indexing an empty list throws.
            if (randomValue > OccuranceProbabilityOfObjectiveColectibles)
            {
                // Integer Random.Range excludes its upper bound, so this picks a valid position in
                // the index list, and the value stored there selects the prefab. For indices [2,
                // 5], a roll of 1 spawns _listOfCollectables[5].
                int index = tmp_ObjectvieCollectablesIndex[UnityEngine.Random.Range(0, tmp_ObjectvieCollectablesIndex.Count)];
                MyDebug.Log(" HHHHHHHH tmp_ObjectvieCollectablesIndex.Count :: " + tmp_ObjectvieCollectablesIndex.Count +
                    " _listOfCollectables[index].gameObject.name ::  " + _listOfCollectables[index].gameObject.name + " index " + index);

                // Instantiate names the copy with a "(Clone)" suffix, which Collectables strips to
                // identify the item.
                GameObject collectableObj = (GameObject)Instantiate(_listOfCollectables[index]);
                      
                // Parenting comes first and the local position is then zeroed, so the copy sits
                // exactly on the placeholder. eulerAngles is the world rotation, so the copy is
                // unrotated whatever the placeholder's turn.
                collectableObj.transform.parent = collectableObjPlaceHolder.transform;
                collectableObj.transform.localPosition = Vector3.zero;
                collectableObj.transform.eulerAngles = Vector3.zero;
               

            }
            else
            {
                int index = tmp_ObjectvieNonCollectablesIndex[UnityEngine.Random.Range(0, tmp_ObjectvieNonCollectablesIndex.Count)];
                MyDebug.Log(" HHHHHHHH tmp_ObjectvieNonCollectablesIndex.Count :: " + tmp_ObjectvieNonCollectablesIndex.Count +
                    " _listOfCollectables[index].gameObject.name ::  " + _listOfCollectables[index].gameObject.name + " index " + index);

                GameObject collectableObj = (GameObject)Instantiate(_listOfCollectables[index]);
                        

                collectableObj.transform.parent = collectableObjPlaceHolder.transform;
                collectableObj.transform.localPosition = Vector3.zero;
                collectableObj.transform.eulerAngles = Vector3.zero;
               
            }
        }
        else
        {
            // totalCollectableCount must not exceed the era list's length.
            int index = UnityEngine.Random.Range(0, totalCollectableCount);

            MyDebug.Log(" totalCollectableCount.Count :: " + totalCollectableCount+
                    " _listOfCollectables[index].name  " + _listOfCollectables[index].name );

            GameObject collectableObj = (GameObject)Instantiate(_listOfCollectables[index]);
        
            collectableObj.transform.parent = collectableObjPlaceHolder.transform;
            collectableObj.transform.localPosition = Vector3.zero;
            collectableObj.transform.eulerAngles = Vector3.zero;
         
        }
    }
    
}
