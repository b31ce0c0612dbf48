/*
 * Turns the static events raised by IAPSamsungManager into log text and purchase results. OnEnable
 * subscribes six handlers and OnDisable removes the same six, so events reach this component only
 * while it is enabled. The list handlers rebuild m_Log from the items, but only the item-info
 * success handler passes it to MyDebug.Log. Purchase success and failure both go to
 * IAPHandler.Instance().purchaseProductResult, with a flag telling them apart.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

#pragma warning disable 0414

public class SamsungIAPEventListener : MonoBehaviour
{
	private string m_Log;
#pragma warning disable 0414
	private string m_note;
	
	void Awake() {	}

	void Start(){	}

	void OnEnable()
	{
		// The events are static and keep a reference to each subscribed handler, so without the
		// matching removal in OnDisable a disabled or destroyed listener would go on receiving
		// calls.
		IAPSamsungManager.retrieveItemInfoSuccessEvent += retrieveItemInfoSuccessEvent;
		IAPSamsungManager.retrieveItemInfoFailureEvent += retrieveItemInfoFailureEvent;
		IAPSamsungManager.retrievePurchasedItemInfoSuccessEvent += retrievePurchasedItemInfoSuccessEvent;
		IAPSamsungManager.retrievePurchasedItemInfoFailureEvent += retrievePurchasedItemInfoFailureEvent;
		 IAPSamsungManager.purchasedItemSuccessEvent += purchasedItemSuccessEvent;
		 IAPSamsungManager.purchasedItemFailureEvent += purchasedItemFailureEvent;
	 }


	
	void OnDisable()
	{
		IAPSamsungManager.retrieveItemInfoSuccessEvent -= retrieveItemInfoSuccessEvent;
		IAPSamsungManager.retrieveItemInfoFailureEvent -= retrieveItemInfoFailureEvent;
		IAPSamsungManager.retrievePurchasedItemInfoSuccessEvent -= retrievePurchasedItemInfoSuccessEvent;
		IAPSamsungManager.retrievePurchasedItemInfoFailureEvent -= retrievePurchasedItemInfoFailureEvent;
		 IAPSamsungManager.purchasedItemSuccessEvent -= purchasedItemSuccessEvent;
		 IAPSamsungManager.purchasedItemFailureEvent -= purchasedItemFailureEvent;

	}
	
	public void retrieveItemInfoSuccessEvent( List<IAPSamsungItem> ItemList )
	{
		// m_Log is overwritten, not appended, so it holds only the latest event's text; with two
		// items it is the count line "retrieveItemInfoSuccess: 2" followed by two
		// separator-and-field blocks.
		m_Log = "retrieveItemInfoSuccess: " + ItemList.Count;
		foreach (IAPSamsungItem item in ItemList)
		{
			m_Log += "\n########################";
			m_Log += "\nItemID: " + item.ProductID;
			m_Log += "\nItemName: " + item.Name;
			m_Log += "\nItemDescription: " + item.Description;
			m_Log += "\nItemPrice: " + item.Price;
		}
		MyDebug.Log(m_Log);
	}

	public void retrieveItemInfoFailureEvent(string Error)
	{
		m_Log = "retrieveItemInfoFailure: " + Error;
	}
	
	public void retrievePurchasedItemInfoSuccessEvent( List<IAPSamsungItem> PurchasedItemList )
	{
		m_Log = "retrievePurchasedItemInfoSuccess: " + PurchasedItemList.Count;
		foreach (IAPSamsungItem item in PurchasedItemList)
		{
			m_Log += "\n########################";
			m_Log += "\nItemID: " + item.ProductID;
			m_Log += "\nItemName: " + item.Name;
			m_Log += "\nItemDescription: " + item.Description;
			m_Log += "\nItemPrice: " + item.Price;
		}
	}

	public void retrievePurchasedItemInfoFailureEvent(string Error)
	{
		m_Log = "retrievePurchasedItemInfoFailureEvent: " + Error;
	}

	public void purchasedItemSuccessEvent(string ProductID)
	{
		m_Log = "purchasedItemSuccessEvent: " + ProductID;
		// The flag true means the second argument carries the product ID.
		IAPHandler.Instance().purchaseProductResult(true, ProductID);
	}

	public void purchasedItemFailureEvent(string Error)
	{
		m_Log = "purchasedItemFailureEvent: "+Error;
		// With false, the error text takes the same argument slot that the success path uses for
		// the product ID.
		IAPHandler.Instance().purchaseProductResult(false, Error);
	}
}
