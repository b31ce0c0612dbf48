/*
 * Shows the objective currently active in the run on the pause screen. Each enable reads the id
 * from IngameObjectiveController, and SetObjective switches on only the panel for the current era
 * taken from GameInfo. __UpdateObjectives then fills that panel: the title plus collectable slots
 * for a collect objective, or the title plus a message for a chase objective. reArrange centres
 * the visible slots between m_Start and m_End. The same panels are reused on every pause, so each
 * slot is explicitly shown or hidden each time.
 */
using UnityEngine;

public class PauseScreenObjectiveController : MonoBehaviour
{

    public GameObject m_PrefabItem_JE;
    public GameObject m_PrefabItem_RE;
    public GameObject m_PrefabItem_FE;
    public GameObject m_PrefabItem_NE;
    public GameObject m_PrefabItem_SE;
    public GameObject m_PrefabItem_Chase;


    Vector3 m_ObjCompletedPopup_endPoint;
    Vector3 m_ObjCompletedPopup_startPoint;
    public Transform m_Start;
    public Transform m_End;
    Vector3 orignalPosition;

    GameObject m_CurrentPrefab;
    /// <summary>
    /// -1 means no objective has been set, and __UpdateObjectives draws nothing while it holds -1.
    /// </summary>
    int m_CurrentObjectiveId = -1;

    void Start()
    {
    }

    void OnEnable()
    {
        // Runs on every enable, so the panel is rebuilt each time the pause screen opens.
        SetObjective(IngameObjectiveController.Instance.getCurrentObjectiveId());
    }

    void SetObjective(int id)
    {
        // Hides the five era panels so only the one picked below is visible.
        m_PrefabItem_JE.SetActive(false);
        m_PrefabItem_RE.SetActive(false);
        m_PrefabItem_FE.SetActive(false);
        m_PrefabItem_NE.SetActive(false);
        m_PrefabItem_SE.SetActive(false);

        // The era comes from GameInfo, not from the objective. If it matches none of the five,
        // m_CurrentPrefab keeps the panel from the previous call.
        SectionManager.E_Era era = GameInfo.Instance().getEra();
        MyDebug.Log("Current Era: " + era);
        if (era == SectionManager.E_Era.E_JURASSIC_ERA)
            m_CurrentPrefab = m_PrefabItem_JE;
        if (era == SectionManager.E_Era.E_FUTURISTIC_ERA)
            m_CurrentPrefab = m_PrefabItem_FE;
        if (era == SectionManager.E_Era.E_ROMAN_ERA)
            m_CurrentPrefab = m_PrefabItem_RE;
        if (era == SectionManager.E_Era.E_NEWYORKCITY_ERA)
            m_CurrentPrefab = m_PrefabItem_NE;
        if (era == SectionManager.E_Era.E_SVARTALFNEIM_ERA)
            m_CurrentPrefab = m_PrefabItem_SE;
        
        m_CurrentPrefab.SetActive(true);
        m_CurrentObjectiveId = id;

        __UpdateObjectives();
        MyDebug.Log("===========================>>EraObjectiveSetCallback: " + id);
    }

    private void __UpdateObjectives()
    {
        // Guards against an unset panel or id; either one stops the method before any text is
        // written.
        if (m_CurrentPrefab == null)
        {
            MyDebug.Log("Objective prefab not set");
            return;
        }

        if(m_CurrentObjectiveId == -1)
        {
            MyDebug.Log("Objectives id not set");
            return;
        }

        int id = m_CurrentObjectiveId;
        
        Transform container = m_CurrentPrefab.transform.FindChild("Container");

        Transform titleT = container.FindChild("Title");
        Transform messageT = container.FindChild("Message");

        CollectableObjective objective;
        ChaseObjective chaseObjective;

        E_ObjectiveType eType = ObjectivesManager.Instatnce.getObjectiveTypeForID(id);
        SectionManager.E_Era eEra = ObjectivesManager.Instatnce.getEraForObjectiveID(id);


        if (eType == E_ObjectiveType.E_Collect)
        {
            objective = ObjectivesManager.Instatnce.getCollectableObjectiveForID(id);
            titleT.GetComponent<tk2dTextMesh>().text = objective.objctvName;
            // counters[i] is the player's collected amount for this era, compared with
            // collectableCounts[i] for slot i.
            int[] counters = GameInfo.Instance().getCollectablesCountForEra(eEra);
            Transform item1 = container.FindChild("Item1");
            // A required count of 0 hides the slot. Otherwise the slot shows collected/required,
            // for example 2/3 on the unselected base, and switches to the selected base at 3/3 or
            // more. It is set active again in case an earlier objective hid it.
            if (objective.collectableCounts[0] > 0)
            {
                if(counters[0] >= objective.collectableCounts[0])
                    item1.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
                else
                    item1.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
                item1.FindChild("Count").GetComponent<tk2dTextMesh>().text = string.Empty + counters[0] +"/"+ objective.collectableCounts[0];
                item1.gameObject.SetActive(true);
            }
            else
            {
                item1.gameObject.SetActive(false);
            }

            Transform item2 = container.FindChild("Item2");
            if (objective.collectableCounts[1] > 0)
            {
                if(counters[1] >= objective.collectableCounts[1])
                    item2.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
                else
                    item2.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
                item2.FindChild("Count").GetComponent<tk2dTextMesh>().text = string.Empty + counters[1] +"/"+ objective.collectableCounts[1];
                item2.gameObject.SetActive(true);
            }
            else
            {
                item2.gameObject.SetActive(false);
            }


            Transform item3 = container.FindChild("Item3");
            if (objective.collectableCounts[2] > 0)
            {
                if(counters[2] >= objective.collectableCounts[2])
                    item3.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
                else
                    item3.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
                item3.FindChild("Count").GetComponent<tk2dTextMesh>().text = string.Empty + counters[2] +"/"+ objective.collectableCounts[2];
                item3.gameObject.SetActive(true);
            }
            else
            {
                item3.gameObject.SetActive(false);
            }

            Transform item4 = container.FindChild("Item4");
            if (objective.collectableCounts[3] > 0)
            {
                if(counters[3] >= objective.collectableCounts[3])
                    item4.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
                else
                    item4.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
                item4.FindChild("Count").GetComponent<tk2dTextMesh>().text = string.Empty + counters[3] +"/"+ objective.collectableCounts[3];
                item4.gameObject.SetActive(true);
            }
            else
            {
                item4.gameObject.SetActive(false);
            }


            Transform item5 = container.FindChild("Item5");
            if (objective.collectableCounts[4] > 0)
            {
                if(counters[4] >= objective.collectableCounts[4])
                    item5.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
                else
                    item5.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
                item5.FindChild("Count").GetComponent<tk2dTextMesh>().text = string.Empty + counters[4] +"/"+ objective.collectableCounts[4];
                item5.gameObject.SetActive(true);
            }
            else
            {
                item5.gameObject.SetActive(false);
            }
            // Only collect objectives re-lay their slots. A chase objective leaves the Item slots
            // as the last collect objective left them.
            reArrange(container);
        }

        if (eType == E_ObjectiveType.E_Chase)
        {
            chaseObjective = ObjectivesManager.Instatnce.getChaseObjective(id);
            titleT.GetComponent<tk2dTextMesh>().text = chaseObjective.objctvName;
            messageT.GetComponent<tk2dTextMesh>().text = chaseObjective.objctvTxt;
        }
    }
	
    /// <summary>
    /// Places the active Item1 to Item5 slots along the line from m_Start to m_End, centred on its
    /// midpoint.
    /// </summary>
    void reArrange(Transform container)
    {
        int shownCOunt = 0;
        Transform[] allItem = new Transform[5];
        Transform[] activeItem = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            Transform item = container.Find("Item" + (i+1));
            allItem[i] = item;
            if (item.gameObject.activeSelf)
                activeItem[shownCOunt++] = item;
        }

        if (shownCOunt <= 0)
        {
            MyDebug.Log("no items to arrange");
            return;
        }

        // Both points are converted into the container's local space to match the slots'
        // localPosition.
        Vector3 start = container.InverseTransformPoint(m_Start.position);
        MyDebug.Log("start: " + start);
        Vector3 end = container.InverseTransformPoint(m_End.position);
        MyDebug.Log("start: " + end);



        Vector3 direction = (end - start);
        // The spacing is a quarter of the span, so five slots exactly fill it from m_Start to
        // m_End.
        float distanceBetween = direction.magnitude / 4;
        direction.Normalize();
        MyDebug.Log("delta: " + distanceBetween);
        
        // The first slot sits half the group's width before the midpoint. Example with a 400-unit
        // span (spacing 100): three slots give 200 - 100 * 1 = 100, placing them at 100, 200 and
        // 300, and two slots give 200 - 50 = 150, placing them at 150 and 250. The 2.0f keeps the
        // half step, which integer division would drop to 0.
        Vector3 firstItemPos = start + 0.5f * (end - start) - (distanceBetween * ((shownCOunt - 1) / 2.0f) * direction);
        MyDebug.Log("start: " + firstItemPos);
        
        for (int i = 0; i < shownCOunt; i++)
        {
            MyDebug.Log("re-arrange: " + i + "  name " + activeItem[i].name + " new pos " + (firstItemPos + distanceBetween * i * direction));
            activeItem[i].localPosition = firstItemPos + distanceBetween * i * direction;

        }
    }
}
