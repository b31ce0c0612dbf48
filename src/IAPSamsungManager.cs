using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using System;

public class IAPSamsungManager : MonoBehaviour {

	public static event Action<List<IAPSamsungItem>> retrieveItemInfoSuccessEvent;			//Event Callback to listen for Success Event
	public static event Action<string > retrieveItemInfoFailureEvent;						//Event Callback to listen for Failure Event
	public static event Action<List<IAPSamsungItem>> retrievePurchasedItemInfoSuccessEvent;//Event Callback to listen for Success Event
	public static event Action<string > retrievePurchasedItemInfoFailureEvent;				//Event Callback to listen for Failure Event
	public static event Action<string > purchasedItemSuccessEvent;							//Event Callback to listen for Success Event
	public static event Action<string > purchasedItemFailureEvent;							//Event Callback to listen for Failure Event

	void Awake () 
	{
		gameObject.name = this.GetType().ToString();
			DontDestroyOnLoad(this);
	}


	public void retrieveItemInfoSuccess(string json)
	{  
#if UNITY_ANDROID
		MyDebug.Log("retrieveItemInfoSuccess debug test: " + json);
		List<IAPSamsungItem> productList = new List<IAPSamsungItem>();
		
		// Try to use MiniJSON to parse string to array.
		Hashtable decodedList = MiniJsonExtensions.hashtableFromJson(json);
		if( decodedList != null )
		{
			int itemNum =0;			
			while(true)
			{
				if(decodedList["item"+itemNum] != null)
				{
					string item = decodedList["item"+itemNum].ToString();
					Hashtable productArray = MiniJsonExtensions.hashtableFromJson(item);
						
					IAPSamsungItem p = new IAPSamsungItem();
					p.ProductID = productArray["itemId"].ToString();
					p.Name = productArray["itemName"].ToString();
					p.Description = productArray["itemDesc"].ToString();
					p.Price = productArray["itemPrice"].ToString();
					productList.Add(p);
				}
				else
					{
						break;
					}
				itemNum++;
			}
		}

		//Fire event to the delegate
		if (retrieveItemInfoSuccessEvent != null)
			retrieveItemInfoSuccessEvent(productList);
#endif
	}

	public void retrieveItemInfoFailure(string json)
	{
#if UNITY_ANDROID
		MyDebug.Log("retrieveItemInfoFail debug test: " + json);
		//Fire Event to the delegate
		if (retrieveItemInfoFailureEvent != null)
			retrieveItemInfoFailureEvent(json);
#endif
	}

	public void retrievePurchasedItemInfoSuccess(string json)
	{
#if UNITY_ANDROID
		List<IAPSamsungItem> productList = new List<IAPSamsungItem>();
		// Try to use MiniJSON to parse string to array.
		Hashtable decodedList = MiniJsonExtensions.hashtableFromJson(json);
		if( decodedList != null )
		{
			int itemNum =0;			
			while(true)
			{
				if(decodedList["item"+itemNum] != null)
				{
					string item = decodedList["item"+itemNum].ToString();
					Hashtable productArray = MiniJsonExtensions.hashtableFromJson(item);
						
					IAPSamsungItem p = new IAPSamsungItem();
					p.ProductID = productArray["itemId"].ToString();
					p.Name = productArray["itemName"].ToString();
					p.Description = productArray["itemDesc"].ToString();
					p.Price = productArray["itemPrice"].ToString();
					
					productList.Add(p);
				}
				else
					{
						break;
					}
				itemNum++;
			}
		}

		//Fire event to the delegate
		if (retrievePurchasedItemInfoSuccessEvent != null)
			retrievePurchasedItemInfoSuccessEvent(productList);
#endif
	}

	public void retrievePurchasedItemInfoFailure(string json)
	{
#if UNITY_ANDROID
		//Fire Event to the delegate
		if (retrievePurchasedItemInfoFailureEvent != null)
			retrievePurchasedItemInfoFailureEvent(json);
#endif
	}

	public void purchasedItemSuccess(string json)
	{
#if UNITY_ANDROID
		//Fire Event to the delegate
		if (purchasedItemSuccessEvent != null)
			purchasedItemSuccessEvent(json);
#endif
	}

	public void purchasedItemFailure(string json)
	{
#if UNITY_ANDROID
		//Fire Event to the delegate
		if (purchasedItemFailureEvent != null)
			purchasedItemFailureEvent(json);
#endif
	}
}
