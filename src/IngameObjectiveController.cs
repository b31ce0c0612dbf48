/*
 * Drives the in-game objective UI from ObjectivesManager callbacks. When an era objective is set,
 * the matching era panel is shown and filled with collectable progress or chase text.
 * startObjectiveWork slides that panel in with CCMoveTo and pauses the game when the move starts,
 * and OnObjectiveContinue unpauses and slides it out. Completed objective ids are queued, and
 * Update shows one completion popup at a time with two iTween moves; popUpGone clears the busy
 * flag so the next queued id can show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IngameObjectiveController : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static IngameObjectiveController Instance=null;

	public delegate void EraObjectiveSetDelegate(int id);
	public delegate void ObjectiveCompletedDelegate(int id);
	void Start () 
	{
		orignalPosition = transform.position;

		// Tween that lifts the completion popup to the reference point's local position in 0.2 s.
		htMoveUp = new Hashtable ();
		htMoveUp.Add ("time", 0.2f);
		htMoveUp.Add ("islocal", true);
		htMoveUp.Add ("position",m_ObjCompletePopupRefrencePoint.transform.localPosition);
		MyDebug.Log("-----------------------------------------------------------m_ObjCompletePopupRefrencePoint: "+m_ObjCompletePopupRefrencePoint.transform.localPosition);

		// Tween that waits 2 s, drops the popup to (0,-1700,-20), then calls popUpGone on this
		// object to free the queue.
		htMoveDown = new Hashtable ();
		htMoveDown.Add ("time", 0.2f);
		htMoveDown.Add ("delay", 2);
		htMoveDown.Add ("islocal", true);
		htMoveDown.Add ("oncomplete", "popUpGone");
		htMoveDown.Add ("oncompletetarget", gameObject);
		htMoveDown.Add ("position",new Vector3 (0,-1700,-20));

		Instance = this;
		// Both popup positions are captured here so Reset can put the popup back.
		m_ObjCompletedPopup_endPoint = m_ObjCompletePopupRefrencePoint.transform.position;
		m_ObjCompletedPopup_startPoint = m_CollectionPopup.transform.position;
		// Assigning replaces whatever handlers ObjectivesManager held, so only the latest
		// controller receives these callbacks.
		ObjectivesManager.m_eraObjectiveSetDelegate = new EraObjectiveSetDelegate (EraObjectiveSetCallback);
		ObjectivesManager.m_ObjectiveCompletedDelegate = new ObjectiveCompletedDelegate (ObjectiveCompletedCallback);

		// All era panels start hidden until an era objective is set.
		m_PrefabItem_JE.SetActive (false);
		m_PrefabItem_RE.SetActive (false);
		m_PrefabItem_FE.SetActive (false);
		m_PrefabItem_NE.SetActive (false);
		m_PrefabItem_SE.SetActive (false);
		
		// The popup needs children named Heading and Desc with tk2dTextMesh components.
		m_PopupHeading  = m_CollectionPopup.transform.FindChild ("Heading").GetComponent<tk2dTextMesh>();
		m_PopupDesc = m_CollectionPopup.transform.FindChild ("Desc").GetComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// Waits the given seconds, then asks ObjectivesManager to recheck collectable objective
	/// status.
	/// </summary>
	IEnumerator collectItems(float time)
	{
		yield return new WaitForSeconds(time);
		ObjectivesManager.Instatnce.checkCollectablesObjectiveStatus();
	}

	public int getCurrentObjectiveId()
	{
		return m_CurrentObjectiveId;
	}

	private void EraObjectiveSetCallback(int id)
	{
		// Every panel is hidden first so only the current era's panel ends up visible.
		m_PrefabItem_JE.SetActive (false);
		m_PrefabItem_RE.SetActive (false);
		m_PrefabItem_FE.SetActive (false);
		m_PrefabItem_NE.SetActive (false);
		m_PrefabItem_SE.SetActive (false);
		SectionManager.E_Era currEra = GameInfo.Instance ().getEra ();
		MyDebug.Log ("Current Era: " + currEra);

		// If the era matches none of the five checks, m_CurrentPrefab keeps its previous value.
		if(currEra == SectionManager.E_Era.E_JURASSIC_ERA)
			m_CurrentPrefab = m_PrefabItem_JE;

        if (currEra == SectionManager.E_Era.E_FUTURISTIC_ERA)
			m_CurrentPrefab = m_PrefabItem_FE;
		
        if (currEra == SectionManager.E_Era.E_ROMAN_ERA)
			m_CurrentPrefab = m_PrefabItem_RE;
		
        if (currEra == SectionManager.E_Era.E_NEWYORKCITY_ERA)
			m_CurrentPrefab = m_PrefabItem_NE;
		
        if (currEra == SectionManager.E_Era.E_SVARTALFNEIM_ERA)
			m_CurrentPrefab = m_PrefabItem_SE;
		
		
		m_CurrentPrefab.SetActive (true);

		m_CurrentObjectiveId = id;
		// Refills the newly shown panel for this objective id.
		__UpdateObjectives ();

		MyDebug.Log ("===========================>>EraObjectiveSetCallback: " + id);
	}
	
	void __UpdateObjectives()
	{
		// Both the panel and the id must have been set by EraObjectiveSetCallback before anything
		// is drawn.
		if (m_CurrentPrefab == null) {
			MyDebug.Log("Objective prefab not set" );
			return;
		}
		if (m_CurrentObjectiveId == -1) {
			MyDebug.Log("Objectives id not set");
			return;
		}
		int objectiveId = m_CurrentObjectiveId;
		
		// The panel needs a Container child holding Title, Message and Item1 to Item5.
		Transform container = m_CurrentPrefab.transform.FindChild ("Container");
		Transform popupTitle = container.FindChild ("Title");
		Transform popupMsgTF = container.FindChild ("Message");
		
		CollectableObjective colObjectve;
		ChaseObjective chsObj;
		
		E_ObjectiveType type = ObjectivesManager.Instatnce.getObjectiveTypeForID (objectiveId);
		SectionManager.E_Era objEra = ObjectivesManager.Instatnce.getEraForObjectiveID (objectiveId);
		
		if (type == E_ObjectiveType.E_Collectables) {
			colObjectve = ObjectivesManager.Instatnce.getCollectableObjectiveForID (objectiveId);
			
			popupTitle.GetComponent<tk2dTextMesh>().text = (colObjectve.objctvName);
			// Both this array and collectableCounts are read at indexes 0 to 4, so each needs at
			// least five entries.
			int[] collectablesCount = GameInfo.Instance().getCollectablesCountForEra(objEra);
			
			Transform item1 = container.FindChild("Item1");
			// A required count of 0 hides the slot; otherwise the base sprite shows selected once
			// the goal is met, and the text reads have/need, e.g. 3 collected of 5 shows "3/5"
			// unselected.
			if(colObjectve.collectableCounts[0] > 0)
			{
				if(collectablesCount[0] >= colObjectve.collectableCounts[0])
				{
					item1.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
				}else
				{
					item1.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
				}
				item1.FindChild("Count").GetComponent<tk2dTextMesh>().text = ""+collectablesCount[0] +"/"+colObjectve.collectableCounts[0];
				item1.gameObject.SetActive(true);
			}else
				item1.gameObject.SetActive(false);

			Transform item2 = container.FindChild("Item2");
			if(colObjectve.collectableCounts[1] > 0)
			{
				if(collectablesCount[1] >= colObjectve.collectableCounts[1])
				{
					item2.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
				}else
				{
					item2.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
				}
				item2.FindChild("Count").GetComponent<tk2dTextMesh>().text = ""+collectablesCount[1] +"/"+colObjectve.collectableCounts[1];
				item2.gameObject.SetActive(true);
			}else
				item2.gameObject.SetActive(false);
			
			Transform item3 = container.FindChild("Item3");
			if(colObjectve.collectableCounts[2] > 0)
			{
				if(collectablesCount[2] >= colObjectve.collectableCounts[2])
				{
					item3.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
				}else
				{
					item3.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
				}
				item3.FindChild("Count").GetComponent<tk2dTextMesh>().text = ""+collectablesCount[2] +"/"+colObjectve.collectableCounts[2];
				item3.gameObject.SetActive(true);
			}else
				item3.gameObject.SetActive(false);
			
			Transform item4 = container.FindChild("Item4");
			if(colObjectve.collectableCounts[3] > 0)
			{
				if(collectablesCount[3] >= colObjectve.collectableCounts[3])
				{
					item4.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
				}else
				{
					item4.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
				}
				item4.FindChild("Count").GetComponent<tk2dTextMesh>().text = ""+collectablesCount[3] +"/"+colObjectve.collectableCounts[3];
				item4.gameObject.SetActive(true);
			}else
				item4.gameObject.SetActive(false);
			
			Transform item5 = container.FindChild("Item5");
			if(colObjectve.collectableCounts[4] > 0)
			{
				if(collectablesCount[4] >= colObjectve.collectableCounts[4])
				{
					item5.GetComponent<tk2dSprite>().SetSprite("objBase_Selected");
				}else
				{
					item5.GetComponent<tk2dSprite>().SetSprite("objBase_unselected");
				}
				item5.FindChild("Count").GetComponent<tk2dTextMesh>().text = ""+collectablesCount[4] +"/"+colObjectve.collectableCounts[4];
				item5.gameObject.SetActive(true);
			}else
				item5.gameObject.SetActive(false);
			
			// Runs after the SetActive calls above, because it lays out only the items that are
			// active.
			reArrange(container);
		}
		
		// Any objective type other than these two leaves the panel text as it was.
		if (type == E_ObjectiveType.E_Chase) {
			chsObj = ObjectivesManager.Instatnce.getChaseObjective (objectiveId);
			popupTitle.GetComponent<tk2dTextMesh>().text=(chsObj.objctvName);
			popupMsgTF.GetComponent<tk2dTextMesh>().text=(chsObj.objctvTxt);
		}
	}
	
	/// <summary>
	/// Spreads the active items evenly on the line from m_Start to m_End, spaced a quarter of its
	/// length and centred on its midpoint. E.g. start x 0 and end x 400 give spacing 100; three
	/// items land at 100, 200 and 300, and five fill 0 to 400.
	/// </summary>
	void reArrange(Transform container)
	{
		int count = 0;
		Transform[] activeObjects = new Transform[5];
		
		Transform[] allObjs = new Transform[5];
		for (int i = 0; i < 5; i++) {
			Transform trans = (container.Find("Item" + (i + 1)));
			MyDebug.Log("Found: " + i + " " + trans.name + trans.localPosition);
			allObjs [i] = trans;
			if(trans.gameObject.activeSelf)
				activeObjects[count++]= trans;
		}
		
		if (count <= 0) {
			MyDebug.Log("no items to arrange");
			return;
		}
		
		// Endpoints are converted into the container's local space because the items are placed by
		// localPosition.
		Vector3 start = container.InverseTransformPoint (m_Start.position);
		MyDebug.Log ("start: " + start);
		Vector3 end = container.InverseTransformPoint (m_End.position);
		MyDebug.Log ("start: " + end);
		
		Vector3 dif = end - start;
		float delta =  dif.magnitude/4;
		dif.Normalize();
		MyDebug.Log ("delta: " + delta);
		
		// Backs off half the span of count-1 gaps from the midpoint so the group stays centred.
		Vector3 rStart = start + 0.5f * (end - start) - ((count - 1) / 2.0f) * delta * dif;
		
		MyDebug.Log ("start: " + rStart);
		
		for (int i = 0; i < count; i++) {
			MyDebug.Log("re-arrange: " + i + "  name " +activeObjects[i].name+" new pos " +( rStart + delta * i * dif));
			activeObjects[i].localPosition = rStart + delta * i * dif;
		}
	}
	
	/// <summary>
	/// Does nothing during a multiplayer game. Otherwise it refreshes the panel and, after 1 s,
	/// slides it to (0,0,-100) over 2 s, paused at first if the game is paused. The move-out is
	/// only created here and waits for Play in OnObjectiveContinue.
	/// </summary>
	public void startObjectiveWork()
	{
		if (Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_Playing) {
			return;
		}

		__UpdateObjectives ();
		eraObjectiveMoveIn = CCMoveTo.Create (gameObject,
		                                      2f,
		                                      new Vector3(0,0,-100),
		                                      OnMoveToStart);
		// The ids are overwritten after Create, which has already advanced the shared id counter.
		eraObjectiveMoveIn.id = 1;
		eraObjectiveMoveIn.Play (1f);
		if (GameManager.instance.isGamePaused ()) {
			eraObjectiveMoveIn.Pause();
		}
		eraObjectiveMoveOut = CCMoveTo.Create (gameObject,
		                                       2f,
		                                       new Vector3(0,1800,-100),
		                                       null,
		                                       OnMoveToComplete);
		eraObjectiveMoveOut.id = 2;
	}
	CCMoveTo eraObjectiveMoveIn;
	CCMoveTo eraObjectiveMoveOut;
	public GameObject m_PrefabItem_JE;
	public GameObject m_PrefabItem_RE;
	public GameObject m_PrefabItem_FE;
	public GameObject m_PrefabItem_NE;
	public GameObject m_PrefabItem_SE;
	public GameObject m_PrefabItem_Chase;
	public GameObject m_ObjCompletePopupRefrencePoint;
	
	Vector3 m_ObjCompletedPopup_endPoint;
	Vector3 m_ObjCompletedPopup_startPoint;
	
	
	public GameObject m_CollectionPopup;
	public Transform m_Start;
	public Transform m_End;
	
	tk2dTextMesh m_PopupHeading;
	tk2dTextMesh m_PopupDesc;
	
	List<int> listOfCompletedObjectives;

	Hashtable htMoveUp;
	Hashtable htMoveDown;
	public GameObject m_PauseButton;

	Vector3 orignalPosition;
	
	/// <summary>
	/// Raised while the objective panel is holding the game paused and cleared when the player
	/// continues.
	/// </summary>
	public static bool m_SkipPauseForObjective = false;

	private GameObject m_CurrentPrefab;

	/// <summary>
	/// -1 means no objective has been set yet.
	/// </summary>
	private int m_CurrentObjectiveId = -1;

	
	private void OnMoveToComplete(int id)
	{
	}
	
	/// <summary>
	/// Runs when the move-in actually starts, after its delay, so the game pauses as the panel
	/// arrives.
	/// </summary>
	private void OnMoveToStart(int id)
	{
		
		m_PauseButton.SetActive (false);
		GameManager.instance.pauseGame(true);
		m_SkipPauseForObjective = true;
		
	}
	
	/// <summary>
	/// Undoes OnMoveToStart, then stops the move-in in case it is still running before playing the
	/// move-out.
	/// </summary>
	private void OnObjectiveContinue()
	{
		MyDebug.Log ("OnObjectiveContinue");
		m_SkipPauseForObjective = false;
		GameManager.instance.pauseGame(false);
		m_PauseButton.SetActive (true);
		
		// CCMoveTo is a Unity object, so these null checks are also false once the component has
		// been destroyed.
		if (eraObjectiveMoveIn != null) {
			eraObjectiveMoveIn.Stop();
		}
		if (eraObjectiveMoveOut != null) {
			eraObjectiveMoveOut.Play();
		}
	}
	
	void ObjectivePopupIn()
	{
		MyDebug.Log ("00000000000000000000: ObjectivePopupIn");

		iTweenEvent.GetEvent (gameObject, "ObjectiveGoOut").Play ();
	}

	/// <summary>
	/// Restores both starting positions and destroys any pending moves so a later
	/// startObjectiveWork creates fresh ones.
	/// </summary>
	public void Reset()
	{
		transform.position = orignalPosition;
		m_CollectionPopup.transform.position = m_ObjCompletedPopup_startPoint;

		if (eraObjectiveMoveIn) {
			eraObjectiveMoveIn.Stop();
			eraObjectiveMoveIn = null;
		}
		if (eraObjectiveMoveOut) {
			eraObjectiveMoveOut.Stop();
			eraObjectiveMoveOut = null;
		}
	}

    /// <summary>
    /// Only the move-in is paused; Resume on a move-out that was never played has no visible
    /// effect, since it stays inactive until Play.
    /// </summary>
    public void Pause()
    {
        MyDebug.Log("Pausing IngameObjectiveController ObjectivePopupIn");
	
		if (eraObjectiveMoveIn) {
			eraObjectiveMoveIn.Pause();
		}
    }

    public void Resume()
    {
        MyDebug.Log("Resuming IngameObjectiveController ObjectivePopupIn");      
	
		if (eraObjectiveMoveIn) {
			eraObjectiveMoveIn.Resume();
		}
		if (eraObjectiveMoveOut) {
			eraObjectiveMoveOut.Resume();
		}
    }
	
	/// <summary>
	/// FIFO queue of completed objective ids, consumed one per popup by Update.
	/// </summary>
	List<int> producer = new List<int>();



	private void ObjectiveCompletedCallback(int id)
	{
		producer.Add (id);

		MyDebug.Log ("===========================>>ObjectiveCompletedCallback: " + id);
	}
	
	Hashtable ht = new Hashtable ();
	bool showingPopup = false;
	bool goingDown = false;
	bool goingUp = false;
	float elapsedTime;
	/// <summary>
	/// Shows at most one popup at a time; the head id is taken only while no popup is showing, and
	/// showingPopup stays set until the down tween's oncomplete calls popUpGone.
	/// </summary>
	void Update () {
		if (producer.Count == 0)
			return;
		if (showingPopup == true)
			return;

		int id = producer [0];
		producer.RemoveAt (0);

		MyDebug.Log ("------------------------------>>>>>Showing popup for objecyive id: " +id);
		E_ObjectiveType type = ObjectivesManager.Instatnce.getObjectiveTypeForID (id);
		string title = "Objective Completed";
		if (type == E_ObjectiveType.E_Collectables) {
			CollectableObjective obj = ObjectivesManager.Instatnce.getCollectableObjectiveForID (id);
			m_PopupHeading.text = obj.objctvName+" Completed!!!";
			m_PopupDesc.text = obj.objctvTxt;
		} else {
			ChaseObjective obj = ObjectivesManager.Instatnce.getChaseObjective (id);
			m_PopupHeading.text = obj.objctvName+ " Completed!!!";
			m_PopupDesc.text = obj.objctvTxt;
		}
		showingPopup = true;
		iTween.MoveTo (m_CollectionPopup, htMoveUp);
		iTween.MoveTo (m_CollectionPopup, htMoveDown);
			
	}

	void popUpGone()
	{
		showingPopup = false;
	}

}
