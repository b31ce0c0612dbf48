/*
 * Queues invitation strings and shows them one at a time in a sliding popup. InvitationRecieved
 * appends to the queue and raises the multiplayer notify flag. Update takes the oldest entry only
 * while no popup is showing, writes it into the name text and starts two iTween moves. popUpGone
 * runs when the second move completes and clears showingPopup, which lets the next entry show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InvitePopupHandler : MonoBehaviour
{
    /// <summary>
    /// Works as a first-in, first-out queue: Add appends and Update removes index 0, so invitations
    /// show in arrival order.
    /// </summary>
    List<string> producer = new List<string>();
    public static InvitePopupHandler Instance;
    public Transform m_InviteNotificationRefrencePoint;
    tk2dTextMesh m_Name;

    Hashtable ht = new Hashtable();

    Hashtable htMoveUp;
    Hashtable htMoveDown;
    
    bool showingPopup = false;
    bool goingDown = false;
    bool goingUp = false;
    float elapsedTime = 0;

	void Awake()
	{
		Instance = this;
	}

    void Start()
    {
        // Needs m_InviteNotificationRefrencePoint assigned. Its local position is copied into
        // htMoveUp here, so later moves of that point are not followed.
        initItween();
        m_Name = transform.FindChild("name").GetComponent<tk2dTextMesh>();
    }


    public void InvitationRecieved(string invitation)
    {
        Multiplayer.Instance.m_Notify = true;
        producer.Add(invitation);
        MyDebug.Log("===========================>>invitation: " + invitation);
    }

    void initItween()
    {
        htMoveUp = new Hashtable();
        htMoveUp.Add("time", 0.5f);
        htMoveUp.Add("islocal", true);
        htMoveUp.Add("position", m_InviteNotificationRefrencePoint.transform.localPosition);

        MyDebug.Log("-----------------------------------------------------------m_InviteNotificationRefrencePoint: " + m_InviteNotificationRefrencePoint.transform.localPosition);
        htMoveDown = new Hashtable();
        htMoveDown.Add("time", 0.5f);
        // The 2-second delay counts from the MoveTo call. After the 0.5-second rise, the popup
        // therefore stays put about 1.5 seconds before leaving.
        htMoveDown.Add("delay", 2);
        htMoveDown.Add("islocal", true);
        htMoveDown.Add("oncomplete", "popUpGone");
        htMoveDown.Add("oncompletetarget", gameObject);
        htMoveDown.Add("position", new Vector3(0, 1700, -1000));
    }

    // Update is called once per frame
    void Update()
    {
        if (producer.Count == 0)
            return;

        if (showingPopup)
            return;

        string invitiation = producer[0];
        producer.RemoveAt(0);
        MyDebug.Log("===========================>>Showing invitation: " + invitiation);

        showingPopup = true;

        m_Name.text = invitiation;

        iTween.MoveTo(gameObject, htMoveUp);
        iTween.MoveTo(gameObject, htMoveDown);

        SoundManager.instance.playeSfxSound("coin_collection", 0.2f, false);
    }

    void popUpGone()
    {
        showingPopup = false;
    }
}
