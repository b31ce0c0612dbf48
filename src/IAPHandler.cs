using System.Collections;
using UnityEngine;

/// <summary>
/// The store's coin and diamond packs, their running discounts and special offer, and purchases
/// through the Samsung billing plug-in. A purchase is credited only when the plug-in answers
/// that it was paid.
/// </summary>
public class IAPHandler : MonoBehaviour
{
	/// <summary>
	/// Each value is its percentage.
	/// </summary>
	public enum OfferPercent
	{
		NONE = 0,
		PERCENT_10 = 10,
		PERCENT_20 = 20,
		PERCENT_30 = 30,
		PERCENT_50 = 50,
	}

	/// <summary>
	/// One pack: its store item id, the item id of its discounted version, the amount it gives
	/// and its price in dollars.
	/// </summary>
	public class PackInfo
	{
		public string name;
		public string id;
		public int quantity;
		public float cost_default;
		public OfferPercent offer = OfferPercent.NONE;

		public PackInfo(string name_, string id_, int quantity_, float cost_)
		{
			name = name_;
			id = id_;
			quantity = quantity_;
			cost_default = cost_;
		}

		public float getCost()
		{
			return (float)System.Math.Round(cost_default * (100 - (int)offer) / 100f, 2);
		}

		public string getPurchaseId()
		{
			return offer == OfferPercent.NONE ? id : id + "_" + (int)offer;
		}
	}

	static IAPHandler m_instance;

	public PackInfo TR_Small_Coins_Pack = new PackInfo("Small Pack", "tr_small_coins_pack", 5000, 0.99f);
	public PackInfo TR_Medium_Coins_Pack = new PackInfo("Medium Pack", "tr_medium_coins_pack", 12000, 1.99f);
	public PackInfo TR_Large_Coins_Pack = new PackInfo("Large Pack", "tr_large_coins_pack", 35000, 4.99f);
	public PackInfo TR_XLarge_Coins_Pack = new PackInfo("X-Large Pack", "tr_xlarge_coins_pack", 80000, 9.99f);
	public PackInfo TR_XXLarge_Coins_Pack = new PackInfo("XX-Large Pack", "tr_xxlarge_coins_pack", 200000, 19.99f);
	public PackInfo TR_Small_Diamonds_Pack = new PackInfo("Small Pack", "tr_small_diamonds_pack", 20, 0.99f);
	public PackInfo TR_Medium_Diamonds_Pack = new PackInfo("Medium Pack", "tr_medium_diamonds_pack", 50, 1.99f);
	public PackInfo TR_Large_Diamonds_Pack = new PackInfo("Large Pack", "tr_large_diamonds_pack", 140, 4.99f);
	public PackInfo TR_XLarge_Diamonds_Pack = new PackInfo("X-Large Pack", "tr_xlarge_diamonds_pack", 300, 9.99f);
	public PackInfo TR_XXLarge_Diamonds_Pack = new PackInfo("XX-Large Pack", "tr_xxlarge_diamonds_pack", 700, 19.99f);

	/// <summary>
	/// The store's running campaign: a discount on the larger coin and diamond packs, and a
	/// special offer, which runs when its item id is set.
	/// </summary>
	public OfferPercent m_coinOffer = OfferPercent.NONE;
	public OfferPercent m_diamondOffer = OfferPercent.NONE;
	public string m_specialOfferId = string.Empty;
	public string m_specialOfferCategory = "Coins";
	public int m_specialOfferCount;
	public float m_specialOfferCost;
	public float m_specialOfferTime;

	public static IAPHandler Instance()
	{
		return m_instance;
	}

	void Awake()
	{
		m_instance = this;
	}

	IEnumerator Start()
	{
		PackInfo[] coins = { TR_Medium_Coins_Pack, TR_Large_Coins_Pack, TR_XLarge_Coins_Pack, TR_XXLarge_Coins_Pack };
		PackInfo[] diamonds = { TR_Large_Diamonds_Pack, TR_XLarge_Diamonds_Pack, TR_XXLarge_Diamonds_Pack };
		foreach(PackInfo pack in coins)
			pack.offer = m_coinOffer;
		foreach(PackInfo pack in diamonds)
			pack.offer = m_diamondOffer;
		// The campaign is announced once the main menu shows: by then SpecialOfferManager.Start,
		// which sets a placeholder countdown, has run and cannot overwrite the offer's.
		while(GUIStateManager.instance == null || GUIStateManager.instance.GUIState != GUIStateManager.E_GUI_STATE.E_MAINMENU)
			yield return null;
		if(m_coinOffer != OfferPercent.NONE || m_diamondOffer != OfferPercent.NONE)
		{
			SpecialOfferManager.Instance().hasDiscount();
		}
		if(m_specialOfferId != string.Empty)
		{
			SpecialOfferManager.OfferDetails offer = new SpecialOfferManager.OfferDetails();
			offer.m_OfferPurchaseId = m_specialOfferId;
			offer.m_Category = m_specialOfferCategory;
			offer.m_Count = m_specialOfferCount;
			offer.m_Cost = m_specialOfferCost;
			offer.m_TimeRemaining = m_specialOfferTime;
			SpecialOfferManager.Instance().setCurrentOffer(offer);
		}
	}

	public PackInfo getCoinInfo(int pack)
	{
		return new PackInfo[] { TR_Small_Coins_Pack, TR_Medium_Coins_Pack, TR_Large_Coins_Pack, TR_XLarge_Coins_Pack, TR_XXLarge_Coins_Pack }[pack - 1];
	}

	public PackInfo getDiamondInfo(int pack)
	{
		return new PackInfo[] { TR_Small_Diamonds_Pack, TR_Medium_Diamonds_Pack, TR_Large_Diamonds_Pack, TR_XLarge_Diamonds_Pack, TR_XXLarge_Diamonds_Pack }[pack - 1];
	}

	public OfferPercent getCurrentCoinOffer()
	{
		return m_coinOffer;
	}

	public OfferPercent getCurrentDiamondOffer()
	{
		return m_diamondOffer;
	}

	/// <summary>
	/// Asks the Samsung billing plug-in to sell the item; its answer comes back through
	/// IAPSamsungManager and SamsungIAPEventListener to purchaseProductResult.
	/// </summary>
	public void purchaseProduct(string itemId)
	{
		MyDebug.Log("Purchase : " + itemId);
		AndroidJavaObject samsungIAP = new AndroidJavaObject("com.plugin.samsungiap.SamsungIAP");
		samsungIAP.Call("purchaseItem", itemId);
	}

	/// <summary>
	/// A paid item is credited and saved; either way the player is told.
	/// </summary>
	public void purchaseProductResult(bool success, string itemIdOrError)
	{
		if(!success)
		{
			MyDebug.Log("Purchase failed : " + itemIdOrError);
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_PURCHASEFAILED;
			return;
		}
		for(int i = 1; i <= 5; i++)
		{
			if(isPack(getCoinInfo(i), itemIdOrError))
				GameInfo.Instance().setTotalCoins(getCoinInfo(i).quantity);
			if(isPack(getDiamondInfo(i), itemIdOrError))
				GameInfo.Instance().setDiamond(GameInfo.Instance().getDiamond() + getDiamondInfo(i).quantity);
		}
		SpecialOfferManager.OfferDetails offer = SpecialOfferManager.Instance().GetOffers();
		if(offer != null && offer.m_OfferPurchaseId == itemIdOrError)
		{
			if(offer.m_Category.Contains("Coin"))
				GameInfo.Instance().setTotalCoins(offer.m_Count);
			if(offer.m_Category.Contains("Diamond"))
				GameInfo.Instance().setDiamond(GameInfo.Instance().getDiamond() + offer.m_Count);
		}
		GameInfo.Instance().saveData();
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_PURCHASESUCCESS;
	}

	bool isPack(PackInfo pack, string itemId)
	{
		return pack.id == itemId || pack.getPurchaseId() == itemId;
	}
}
