/*
 * Shows one timed purchase offer and a discount popup on the main menu. setCurrentOffer and
 * hasDiscount only raise flags. Update waits for the main menu with no popup open, then fills the
 * offer panel or opens the discount popup once per request. The countdown ticks only after the
 * panel has been filled. At zero the offer ends, its popup closes and the menu timer transitions
 * out. The button handlers start the purchase, dismiss a popup or switch to the diamonds screen.
 */
using UnityEngine;
using System;

public class SpecialOfferManager : MonoBehaviour {
	
    /// <summary>
    /// m_TimeRemaining seeds the countdown in seconds. m_Category is searched for "Diamond" and
    /// "Coin" to choose the panel, and m_Cost and m_Count become panel text.
    /// </summary>
    public class OfferDetails 
    {
		public string m_OfferPurchaseId;
		public string m_OfferName;
        public string m_ItemName;
        public string m_Category;
		public int m_Count;
		public float m_Cost;
		public float m_Duration;
        public float m_TimeRemaining;
    }
	
    public tk2dTextMesh m_TextMeshCost;
    public tk2dTextMesh m_TextMeshQuantity;
    public tk2dTextMesh m_TextMeshTimer;
    private static SpecialOfferManager _instance;
    private float countDownTimerVal;
    public GameObject m_CoinsSpecialOffer;
    public GameObject m_DiamondsSpecialOffer;
    private bool m_isOfferGoingOn = false;
    private int hours;
    private int minutes;
    private int seconds;
    private bool isTimerRunning = false;
    public bool m_OfferActive;
    private bool m_OfferUpdated = false;
    public bool m_DiscountActive;
    private bool m_DiscountUpdated = false;

    private OfferDetails m_CurrentOfferDetails;

    private SpecialOfferManager() { }

    public static SpecialOfferManager Instance()
    {
        return _instance;
    }

    // Use this for initialization
    void Awake()
    {
        m_isOfferGoingOn = false;
        // _instance holds whichever component ran Awake last.
        _instance = this;
        isTimerRunning = false;
        m_OfferUpdated = false;
        m_DiscountActive = false;
        m_DiscountUpdated = false;
    }

    void Start()
    {
		// This seeds 1.5 s, but the value only ticks once an offer is active and shown, and
		// setCurrentOffer overwrites it.
		setCountDownTime(1.5f);
		
    }

    public void hasDiscount()
    {
        // Clearing the updated flag makes Update open the discount popup again at the next idle
        // main menu.
        m_DiscountActive = true;
        m_DiscountUpdated = false;
    }

    public void setCurrentOffer(OfferDetails offer)
    {
            m_CurrentOfferDetails = offer;
		m_OfferActive = true;
		setCountDownTime(offer.m_TimeRemaining);    
        // The panel is redrawn on the next idle main menu. isTimerRunning stays true if an earlier
        // offer already started it.
        m_OfferUpdated = false;
    }

    private void setCountDownTime(float duration)
    {
        if (AssetBundleManager.Instance().isDebug)
        {
            MyDebug.Log("setCountDownTime: " + duration);
        }
		countDownTimerVal = duration;
    }

    void Update()
    {
        // If both are pending, the discount goes first. Its PopUpState then makes the offer's
        // check below fail until that popup is dismissed.
        if (m_DiscountActive && !m_DiscountUpdated && GUIStateManager.instance.PopUpState == GUIStateManager.E_POPUP_STATE.E_NONE && GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_MAINMENU)
        {
            updateDiscountDetails();
            m_DiscountUpdated = true;
        }

        if (m_OfferActive && !m_OfferUpdated && GUIStateManager.instance.PopUpState == GUIStateManager.E_POPUP_STATE.E_NONE && GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_MAINMENU)
        {
            updateOfferDetails();
            m_OfferUpdated = true;
        }
			
        // The timer text updates only while an offer is active and its panel has started the
        // countdown.
        if( !m_OfferActive || !isTimerRunning)
				    return;
		
		countDownTimerVal -= Time.deltaTime;
		
		// The expiring frame still draws the timer. A slightly negative value truncates toward
		// zero and shows 00:00:00.
		if(countDownTimerVal <= 0.0f)
		{
			m_OfferActive = false;

            if (GUIStateManager.instance.PopUpState == GUIStateManager.E_POPUP_STATE.E_SPECIAL_OFFER)
            {
                GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
            }

            if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_MAINMENU)
            {
                MainMenu.instance.MenuTimerTransitionOut();
            }
		}
		
        // For example, 3725.4 s gives 1 hour. 3725.4 % 3600 is 125.4, cast to 125, which gives 2
        // minutes and 5 seconds, shown as 01:02:05.
        hours = (int)(countDownTimerVal / 3600);
        minutes = (int)(countDownTimerVal % 3600) / 60;
        seconds = (int)(countDownTimerVal % 3600) % 60;
		
        m_TextMeshTimer.text = "Ends In : " + getRemainingTime();
    }

    public void updateOfferDetails()
    {
        // Both panels are hidden first. A category containing both words shows both panels, and
        // one containing neither shows none.
        m_DiamondsSpecialOffer.SetActive(false);
        m_CoinsSpecialOffer.SetActive(false);

        if (m_CurrentOfferDetails.m_Category.Contains("Diamond"))
        {
            m_DiamondsSpecialOffer.SetActive(true);
        }

        if (m_CurrentOfferDetails.m_Category.Contains("Coin"))
        {
            m_CoinsSpecialOffer.SetActive(true);
        }

        m_TextMeshCost.text = "$" + m_CurrentOfferDetails.m_Cost;
        m_TextMeshCost.Commit();

        m_TextMeshQuantity.text = string.Empty + m_CurrentOfferDetails.m_Count;
        m_TextMeshQuantity.Commit();
        // The countdown starts only after the panel has been filled.
        isTimerRunning = true;
        GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SPECIAL_OFFER;
    }

    public void updateDiscountDetails()
    {
        GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_DISCOUNT_OFFER;
    }

    public string getRemainingTime()
    {
        return  string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
    }

    void SpecialOfferClick()
    {
        if (AssetBundleManager.Instance().isDebug)
        {
            MyDebug.Log("CoinSpecialOfferClick");
        }

        // m_CurrentOfferDetails must already be set by setCurrentOffer.
        IAPHandler.Instance().purchaseProduct(m_CurrentOfferDetails.m_OfferPurchaseId);
    }
		
    void SpecialOfferDenyClick()
	{
        GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		// Closes the popup and brings the menu timer back in.
		MainMenu.instance.MenuTimerTransitionIn();
	}

    void CheckShopForOffer()
    {
        GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
        // Closes the popup and switches the GUI to the diamonds screen.
        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DIAMONDS;
    }

    void DiscountOfferDenyClick()
    {
        GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
    }

    public OfferDetails GetOffers()
    {
        // Returns null until setCurrentOffer has run.
        return m_CurrentOfferDetails;
	}
}
