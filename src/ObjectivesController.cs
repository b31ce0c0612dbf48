/*
 * Builds and maintains a scrolling list of objective cards. Start walks objectives_skeleton in
 * order, and for each id AddItemToScollableList picks a prefab by objective type and era.
 * addItemToList then instantiates that prefab at the end of the scrollable area's layout and
 * records its layout item in id_item_dict, and UpdateObjectiveForId fills the card from
 * ObjectivesManager and GameInfo. Later refreshes come from updateObjectivesUI on enable and from
 * OnClaim, and both redraw every card through that dictionary, so every listed id must have been
 * added in Start first. reArrange then packs the visible collectable slots of each card.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectivesController : tk2dUIBaseDemoController
{
    public tk2dUILayout prefabItem_JE;
    public tk2dUILayout prefabItem_RE;
    public tk2dUILayout prefabItem_FE;
    public tk2dUILayout prefabItem_NE;
    public tk2dUILayout prefabItem_SE;
    public tk2dUILayout prefabItem_Chase;

    public tk2dUILayout prefabItem_JE_Seperator;
    public tk2dUILayout prefabItem_RE_Seperator;
    public tk2dUILayout prefabItem_FE_Seperator;
    public tk2dUILayout prefabItem_NE_Seperator;
    public tk2dUILayout prefabItem_SE_Seperator;
    public tk2dUILayout prefabItem_Chase_Seperator;



    public tk2dTextMesh m_CoinText;
    public tk2dTextMesh m_DiamondText;
    public Transform m_Start;
    public Transform m_End;
    public tk2dSprite m_SelectedEra;
    tk2dUILayout prefabItem;

    public tk2dUIScrollableArea autoScrollableArea;
    /// <summary>
    /// Maps an objective id to the layout item holding its card. addItemToList fills it and
    /// UpdateObjectiveForId reads it; reading an id that was never added throws.
    /// </summary>
    Dictionary<int, tk2dUILayoutItem> id_item_dict;

    /// <summary>
    /// Objective ids in display order, one array per group: five groups of eight (1 to 40), then
    /// one group of ten (41 to 50). Start, updateObjectivesUI and OnClaim all iterate it, so an id
    /// added here gets a card and is refreshed in every one of them.
    /// </summary>
    int[][] objectives_skeleton = 
    {
        new int[] {1,2,3,4,5,6,7,8},
        new int[] {9,10,11,12,13,14,15,16},
        new int[] {17,18,19,20,21,22,23,24},
        new int[] {25,26,27,28,29,30,31,32},
        new int[] {33,34,35,36,37,38,39,40},
        new int[]{41,42,43,44,45,46,47,48,49,50}    
    };

    /// <summary>
    /// Labels in the same order as the six groups of objectives_skeleton.
    /// </summary>
    string[] separator = 
    {
        "Era - 1",
        "Era - 2",
        "Era - 3",
        "Era - 4",
        "Era - 5",
        "Chase"
    };

    CollectableObjective objective_1;

    public static ObjectivesController Instance = null;

    void Awake()
    {
        // Only the first controller to wake becomes Instance; later ones leave it unchanged.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void AddSeperator(int id)
    {
        if(id == 1)
        {
            // An id of -1 marks a row that is not an objective, so addItemToList does not record
            // it in id_item_dict.
            addItemToList(-1,prefabItem_Chase_Seperator);    
        }
    }

    void AddItemToScollableList(int id)
    {
        E_ObjectiveType eType = ObjectivesManager.Instatnce.getObjectiveTypeForID(id);
        SectionManager.E_Era eEra = ObjectivesManager.Instatnce.getEraForObjectiveID(id);
        // prefabItem is a field, so if the type and era match none of the branches below, the
        // prefab chosen for the previous id is used again.
        if (eType == E_ObjectiveType.E_Collect)
        {
            if (eEra == SectionManager.E_Era.E_JURASSIC_ERA)
                prefabItem = prefabItem_JE;
            if (eEra == SectionManager.E_Era.E_ROMAN_ERA)
                prefabItem = prefabItem_RE;
            if (eEra == SectionManager.E_Era.E_FUTURISTIC_ERA)
                prefabItem = prefabItem_FE;
            if (eEra == SectionManager.E_Era.E_NEWYORKCITY_ERA)
                prefabItem = prefabItem_NE;
            if (eEra == SectionManager.E_Era.E_SVARTALFNEIM_ERA)
                prefabItem = prefabItem_SE;
        }
        else if(eType == E_ObjectiveType.E_Chase)
        {
            prefabItem= prefabItem_Chase;
        }
        addItemToList(id, prefabItem);
        UpdateObjectiveForId(id);
    }

    void addItemToList(int id, tk2dUILayout prefab)
    {
        tk2dUILayout newItemLayout = (tk2dUILayout)Instantiate(prefab);
        // Inserting at index ItemCount appends, so the new card goes to the bottom of the list and
        // is afterwards the last entry of layoutItems.
        autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex(newItemLayout, tk2dUILayoutItem.FixedSizeLayoutItem(), autoScrollableArea.ContentLayoutContainer.ItemCount);
        DoSetActive(newItemLayout.transform, true);

        // align it correctly
        Vector3 pos = newItemLayout.transform.localPosition;
        // Keeps the y position assigned by the layout and zeroes x and z so every card lines up in
        // the container.
        pos.x = 0.0f;
        pos.z = 0.0f;
        newItemLayout.transform.localPosition = pos;
        if (id != -1)
        {
            // Dictionary.Add throws on a duplicate key, so each id may appear only once in
            // objectives_skeleton.
            id_item_dict.Add(id, autoScrollableArea.ContentLayoutContainer.layoutItems[autoScrollableArea.ContentLayoutContainer.ItemCount - 1]);
        }
    }

    void UpdateObjectiveForId(int id)
    {
        tk2dUILayoutItem item = id_item_dict[id];

        // The card prefabs must have these child names. FindChild returns null for a missing
        // child, and the GetComponent calls that follow would then throw.
        Transform container = item.layout.transform.FindChild("Container");
        Transform background = container.FindChild("Background");
        Transform titleT = container.FindChild("Title");
        Transform collectedT = container.FindChild("Collected");
        Transform claimT = container.FindChild("Claim");
        Transform rewardContainerT = container.FindChild("Reward");
        Transform rewardT = rewardContainerT.FindChild("Count");
        Transform messageT = container.FindChild("Message");

        // Tags the claim button with this id so OnClaim can tell which objective was pressed.
        claimT.GetComponent<ButtonId>().id = id;

        CollectableObjective objective;
        ChaseObjective chaseObjective;
        
        E_ObjectiveType eType = ObjectivesManager.Instatnce.getObjectiveTypeForID(id);
        SectionManager.E_Era eEra = ObjectivesManager.Instatnce.getEraForObjectiveID(id);

        // This default drives the claim button below. A type that is neither collect nor chase
        // therefore shows as in progress.
        string status = "InProgress";

        if (eType == E_ObjectiveType.E_Collect)
        {
            objective = ObjectivesManager.Instatnce.getCollectableObjectiveForID(id);
            titleT.GetComponent<tk2dTextMesh>().text = (objective.objctvName).Trim();
            Transform eraTag = container.FindChild("Tag");
            tk2dTextMesh eraName = eraTag.FindChild("tag_text").GetComponent<tk2dTextMesh>();
            switch (eEra)
            {
                case SectionManager.E_Era.E_FUTURISTIC_ERA:
                    eraName.text = "Star Ship 2050";
                    break;
                case SectionManager.E_Era.E_ROMAN_ERA:
                    eraName.text = "Roman Empire";
                    break;
                case SectionManager.E_Era.E_NEWYORKCITY_ERA:
                    eraName.text = "New York 1920's";
                    break;
                case SectionManager.E_Era.E_JURASSIC_ERA:
                    eraName.text = "Jurassic";
                    break;
                case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
                    eraName.text = "Dark Age";
                    break;
            }
            // counters holds the player's collected amounts for this era. Slot i compares
            // counters[i] with the objective's collectableCounts[i].
            int[] counters = GameInfo.Instance().getCollectablesCountForEra(eEra);
            Transform item1 = container.FindChild("Item1");
            // A required count of 0 hides the slot. Otherwise the text reads collected/required,
            // and the base turns selected once the collected amount reaches the requirement. For
            // example, 3 collected of 5 shows 3/5 on the unselected base.
            if (objective.collectableCounts[0] > 0)
            {
                if (counters[0] >= objective.collectableCounts[0])
                    item1.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
                else
                    item1.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
                item1.FindChild("Count").GetComponent<tk2dTextMesh>().text = string.Empty + counters[0] + "/" + objective.collectableCounts[0];
            }
            else
            {
                // Nothing in this method sets a slot active again, so a hidden slot stays hidden
                // on later refreshes.
                item1.gameObject.SetActive(false);
            }

            Transform item2 = container.FindChild("Item2");
            if (objective.collectableCounts[1] > 0)
            {
                if (counters[1] >= objective.collectableCounts[1])
                    item2.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
                else
                    item2.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
                item2.FindChild("Count").GetComponent<tk2dTextMesh>().text = string.Empty + counters[1] + "/" + objective.collectableCounts[1];
            }
            else
            {
                item2.gameObject.SetActive(false);
            }


            Transform item3 = container.FindChild("Item3");
            if (objective.collectableCounts[2] > 0)
            {
                if (counters[2] >= objective.collectableCounts[2])
                    item3.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
                else
                    item3.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
                item3.FindChild("Count").GetComponent<tk2dTextMesh>().text = string.Empty + counters[2] + "/" + objective.collectableCounts[2];
            }
            else
            {
                item3.gameObject.SetActive(false);
            }

            Transform item4 = container.FindChild("Item4");
            if (objective.collectableCounts[3] > 0)
            {
                if (counters[3] >= objective.collectableCounts[3])
                    item4.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
                else
                    item4.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
                item4.FindChild("Count").GetComponent<tk2dTextMesh>().text = string.Empty + counters[3] + "/" + objective.collectableCounts[3];
            }
            else
            {
                item4.gameObject.SetActive(false);
            }


            Transform item5 = container.FindChild("Item5");
            if (objective.collectableCounts[4] > 0)
            {
                if (counters[4] >= objective.collectableCounts[4])
                    item5.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
                else
                    item5.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
                item5.FindChild("Count").GetComponent<tk2dTextMesh>().text = string.Empty + counters[4] + "/" + objective.collectableCounts[4];
            }
            else
            {
                item5.gameObject.SetActive(false);
            }

            // Only the exact strings Coins and Diamond change the reward icon; any other value
            // leaves the prefab's sprite in place.
            if (objective.objctvRewardType == "Coins")
            {
                rewardContainerT.GetComponent<tk2dSprite>().SetSprite("Coins_01");
            }
            if (objective.objctvRewardType == "Diamond")
            {
                rewardContainerT.GetComponent<tk2dSprite>().SetSprite("Diamonds");
            }
            rewardT.GetComponent<tk2dTextMesh>().text = objective.objctvRewardAmount;
            status = objective.objctvStatus;
        }

        if (eType == E_ObjectiveType.E_Chase)
        {
            chaseObjective = ObjectivesManager.Instatnce.getChaseObjective(id);
            titleT.GetComponent<tk2dTextMesh>().text = chaseObjective.objctvName;
            if (chaseObjective.objctvRewardType == "Coins")
            {
                rewardContainerT.GetComponent<tk2dSprite>().SetSprite("Coins_01");
                
            }
            if (chaseObjective.objctvRewardType == "Diamond")
            {
                rewardContainerT.GetComponent<tk2dSprite>().SetSprite("Diamonds");
            }
            rewardT.GetComponent<tk2dTextMesh>().text = chaseObjective.objctvRewardAmount;
            messageT.GetComponent<tk2dTextMesh>().text = chaseObjective.objctvTxt;
            status = chaseObjective.objctvStatus;
        }

        // Collected is hidden first and shown again only for Claimed. A status other than the
        // three below leaves the claim button as it was.
        collectedT.gameObject.SetActive(false);
        // InProgress shows the claim button greyed with its tk2dButton disabled, Completed enables
        // it, and Claimed swaps it for the Collected marker.
        if (status == "InProgress")
        {
            claimT.gameObject.SetActive(true);
            claimT.GetComponent<tk2dButton>().enabled = false;
            claimT.GetComponent<tk2dSprite>().SetSprite("btn_claimUnselected");
        }
        if (status == "Completed")
        {
            claimT.gameObject.SetActive(true);
            claimT.GetComponent<tk2dButton>().enabled = true;
            claimT.GetComponent<tk2dSprite>().SetSprite("btn_claimSelected");
        }
        if (status == "Claimed")
        {
            claimT.gameObject.SetActive(false);
            collectedT.gameObject.SetActive(true);
        }

        // Called for every card type. reArrange looks up Item1 to Item5 under the container.
        reArrange(container);
    }

    void reArrange(Transform container)
    {
        // Lays out the active Item1 to Item5 slots left to right from m_Start, keeping their order
        // and closing the gaps left by hidden slots.
        int shownCOunt = 0;
        Transform[] allItem = new Transform[5];
        Transform[] activeItem = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            Transform item = container.Find("Item" + (i + 1));
            allItem[i] = item;
            if (item.gameObject.activeSelf)
                activeItem[shownCOunt++] = item;
        }

        if (shownCOunt <= 0)
            return;

        // Both points are converted into the container's local space so the spacing matches the
        // slots' localPosition.
        Vector3 start = container.InverseTransformPoint(m_Start.position);

        Vector3 end = container.InverseTransformPoint(m_End.position);


        Vector3 direction = (end - start);
        // Dividing by 4 spaces five slots so that the first sits at the start of the span and the
        // fifth at its end. Example: a 400-unit span gives a spacing of 100, so three active slots
        // go 0, 100 and 200 units from the first position.
        float distanceBetween = direction.magnitude / 4;
        direction.Normalize();

        // The first position keeps Item1's local y and z and takes only its x from the start
        // point.
        Vector3 firstItemPos = allItem[0].localPosition;
        firstItemPos.x = start.x;
        for (int i = 0; i < shownCOunt; i++)
        {
            activeItem[i].localPosition = firstItemPos + distanceBetween * i * direction;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Cards are built once, and the order of objectives_skeleton sets their order in the list.
        id_item_dict = new Dictionary<int,tk2dUILayoutItem>();
        for (int i = 0; i < objectives_skeleton.Length; i++)
        {
            for (int j = 0; j < objectives_skeleton[i].Length; j++)
            {
                int objective_id = objectives_skeleton[i][j];
                AddItemToScollableList(objective_id);
            }
        }
    }

    int m_CollectableStartID = 0;
    int m_TotalCollectable = 0;

    int m_ChasableStartID = 0;
    int m_TotalChasable = 0;
    /// <summary>
    /// Maps an id to a list index, with collectables first and chasables right after them. Example:
    /// with collectables starting at 1 for 40 ids and chasables starting at 101, id 40 gives 39 and
    /// id 101 gives 101 - (101 - 41) - 1 = 40. While all four fields hold 0, both ranges are empty,
    /// so every id logs an error and returns 0.
    /// </summary>
    int _indexForObjectiveId(int id)
    {
        if (id >= m_CollectableStartID && id <= m_CollectableStartID + m_TotalCollectable - 1)
        {
            return id - 1;
        }
        else if (id >= m_ChasableStartID && id <= (m_ChasableStartID + m_TotalChasable - 1))
        {
            return id - (m_ChasableStartID - (m_CollectableStartID + m_TotalCollectable)) - 1;
        }
        else
        {
            MyDebug.LogError("Error mapping objective id to index in scroll list");
            return 0;
        }
    }

    /// <summary>
    /// OnEnable runs before Start on the first enable, so the first updateObjectivesUI call arrives
    /// before id_item_dict and the cards exist. This flag skips that one call; every later call
    /// redraws all cards.
    /// </summary>
    bool m_isStart = true;
    public void updateObjectivesUI()
    {
        if (m_isStart)
        {
            m_isStart = false;
            return;
        }
        for (int i = 0; i < objectives_skeleton.Length; i++)
        {
            for (int j = 0; j < objectives_skeleton[i].Length; j++)
            {
                int objective_id = objectives_skeleton[i][j];
                UpdateObjectiveForId(objective_id);
            }
        }
    }

    void OnEnable()
    {

        // The banner is shown only when ads are turned on in AddsController.
        if (AddsController.instance.showAds == true)
        {
            AddsController.instance.showBottomBannerAd();

        }
        UpdateCoinDiamondInfo();
        updateObjectivesUI();
        // Shows the era chosen in EraSelection, read again on each enable.
        m_SelectedEra.SetSprite(EraSelection.currentSprite);
    }

    void OnDisable()
    {
    }

    void OnClaim(tk2dButton sender)
    {
        int objId = sender.GetComponent<ButtonId>().id;
        MyDebug.Log("Claiming Objective: " + objId);
        // The analytics event is logged before the claim is attempted, so failed claims are logged
        // too.
        FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_OBJECTIVES,
            "Claimed", string.Empty + objId);
        // On success every card is redrawn, not only the claimed one, followed by the coin and
        // diamond totals. On failure nothing on screen changes.
        bool result = ObjectivesManager.Instatnce.clameObjectiveForID(objId);

        if (result == true)
        {
            MyDebug.Log("Claimed");
            for (int i = 0; i < objectives_skeleton.Length; i++)
            {
                for (int j = 0; j < objectives_skeleton[i].Length; j++)
                {
                    int id = objectives_skeleton[i][j];
                    UpdateObjectiveForId(id);
                }
            }

            UpdateCoinDiamondInfo();
        }
        else
        {
            MyDebug.Log("Problem Claiming");
        }
    }

    void OnMenuClick()
    {
        EraSelection.instance.BackToMenu();
    }

    void UpdateCoinDiamondInfo() {
        m_CoinText.text = GameInfo.Instance().getTotalCoins().ToString();
        m_DiamondText.text = GameInfo.Instance().getDiamond().ToString();	    
    }

    void EraClick()
    {
        if (AddsController.instance.showAds == true)
        {
            AddsController.instance.showBottomBannerAd();
        }
        // Clears any popup before switching the GUI to era selection.
        GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_ERASELECTION;
    }
}
