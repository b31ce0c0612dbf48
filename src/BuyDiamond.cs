/*
 * Fills and runs the diamond-pack store screen, matching the coin store's flow. OnEnable sets the
 * visibility of the return-to-revival button, may show a bottom banner ad, raises the game
 * manager's notification flag and rebuilds five pack buttons from getDiamondInfo. Update mirrors
 * the coin and diamond totals from GameInfo every frame. The click handlers change GUIStateManager
 * states or start an IAPHandler purchase. Awake publishes the most recently awakened instance
 * through the static field.
 */
using UnityEngine;

public class BuyDiamond : MonoBehaviour
{


		public tk2dTextMesh m_Diamonds;
		public tk2dTextMesh m_Coins;
		public GameObject m_DiamondParent;
		public GameObject m_Notification;
		public GameObject m_BackToRevivalButton;
	
		//Singleton.>> 
		public static BuyDiamond instance = null;
		void Awake ()
		{ 
				instance = this; 
		}
		//Singleton.<< 

		// Use this for initialization
		void Start ()
		{

		}

		/// <summary>
		/// Called on every activation, so the pack labels reflect the offer that is current when
		/// the screen opens.
		/// </summary>
		void OnEnable ()
		{
				// The return button appears only when the game is in the death state, and is
				// hidden otherwise.
				if (Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Death) {
						m_BackToRevivalButton.SetActive (true);
				} else {
						m_BackToRevivalButton.SetActive (false);
				}

				if (AddsController.instance.showAds) {
						AddsController.instance.showBottomBannerAd ();
				}

				GameManager.instance.m_Notification = true;

				updateValues ();
		}

		private void updateValues ()
		{
				if (AssetBundleManager.Instance ().isDebug)
						MyDebug.Log ("================>> Updating Values");
		
				// Indices 1 to 5 must line up with getDiamondInfo and with children named
				// BuyDiamonds1 to BuyDiamonds5 under m_DiamondParent. A missing child returns null
				// from FindChild, and the next call throws.
				for (int i=1; i <=5; i++) {
						IAPHandler.PackInfo packInfo = IAPHandler.Instance ().getDiamondInfo (i);
			
						string buy = "BuyDiamonds" + i;
						Transform BtnDiamonds = m_DiamondParent.transform.FindChild (buy).FindChild ("Bg");

						tk2dTextMesh diamondsPackName;
						diamondsPackName = BtnDiamonds.FindChild ("name").GetComponent<tk2dTextMesh> ();
						diamondsPackName.text = packInfo.name;
						diamondsPackName.Commit ();

						tk2dTextMesh diamondsPackQuantity;
						diamondsPackQuantity = BtnDiamonds.FindChild ("quantity").GetComponent<tk2dTextMesh> ();
						diamondsPackQuantity.text = "Diamonds:" + packInfo.quantity;
						diamondsPackQuantity.Commit ();
			
						
						// Each layout is switched off before the branch below enables one, so a
						// layout left over from an earlier offer cannot stay visible.
						Transform BuyNormal=BtnDiamonds.FindChild ("BuyNormal");
						BuyNormal.gameObject.SetActive(false);
						Transform BuyDiscount=BtnDiamonds.FindChild ("BuyDiscount");
						BuyDiscount.gameObject.SetActive(false);
						Transform Discount=BtnDiamonds.FindChild ("Discount");
						Discount.gameObject.SetActive(false);
				
						// Unlike the coin store, packs 1 and 2 here always keep the normal price.
						// Only packs 3 to 5 can show a discount, and only while the diamond offer
						// is not NONE. For example, i = 2 always takes this branch, and i = 4
						// takes it only when there is no offer.
						if (i <= 2 || IAPHandler.Instance ().getCurrentDiamondOffer () == IAPHandler.OfferPercent.NONE) {
								//Normal

								BuyNormal.gameObject.SetActive(true);
		
								tk2dTextMesh diamondsPackCost;
								diamondsPackCost = BuyNormal.FindChild ("cost").GetComponent<tk2dTextMesh> ();
								diamondsPackCost.text = "$" + packInfo.cost_default;
								diamondsPackCost.Commit ();
						} else {
								//Discounted


								Discount.gameObject.SetActive(true);
								BuyDiscount.gameObject.SetActive(true);

								tk2dTextMesh diamondsPackOldCost;
								diamondsPackOldCost = BuyDiscount.FindChild ("old_cost").GetComponent<tk2dTextMesh> ();
								diamondsPackOldCost.text = "$" + packInfo.cost_default;
								diamondsPackOldCost.Commit ();

								tk2dTextMesh diamondsPackNewCost;
								diamondsPackNewCost = BuyDiscount.FindChild ("new_cost").GetComponent<tk2dTextMesh> ();
								diamondsPackNewCost.text = "$" + packInfo.getCost ();
								diamondsPackNewCost.Commit ();
						
								tk2dTextMesh diamondsPackOfferAmount;
								diamondsPackOfferAmount = Discount.FindChild ("amount").GetComponent<tk2dTextMesh> ();
								// The offer enum's integer value is shown directly as the
								// percentage.
								diamondsPackOfferAmount.text = "" + (int)IAPHandler.Instance ().getCurrentDiamondOffer () + "%";
								diamondsPackOfferAmount.Commit ();
						}
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Both counters are rewritten every frame, so they track changes to the totals
				// while the screen is visible.
				m_Coins.text = GameInfo.Instance ().getTotalCoins ().ToString ();
				m_Diamonds.text = GameInfo.Instance ().getDiamond ().ToString ();
		}

		void OnCoinFrameClick ()
		{
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_COINS;
		}

		void OnPowerUpClick ()
		{
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_POWERUP;
				PowerUp.m_powerUpFlag = true;
		}

		void OnMainMenuClick ()
		{
				// An active lab object sends the main-menu action through EraSelection.BackToMenu
				// instead of GameManager.
				if (!AssetBundleManager.Instance ().m_lab.activeSelf) {
						GameManager.instance.OnMainMenuClick ();
				} else {
						EraSelection.instance.BackToMenu ();
				}
		}

		void characterSelectionClick ()
		{
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_SHOP;
		}

		void OnBuy1Click ()
		{
				// Pack 1 buys by its plain id. The other packs request getPurchaseId() from their
				// pack.
				IAPHandler.Instance ().purchaseProduct (IAPHandler.Instance ().TR_Small_Diamonds_Pack.id);
		}

		void OnBuy2Click ()
		{
				IAPHandler.Instance ().purchaseProduct (IAPHandler.Instance ().TR_Medium_Diamonds_Pack.getPurchaseId ());
		}

		void OnBuy3Click ()
		{
				IAPHandler.Instance ().purchaseProduct (IAPHandler.Instance ().TR_Large_Diamonds_Pack.getPurchaseId ());
		}

		void OnBuy4Click ()
		{
				IAPHandler.Instance ().purchaseProduct (IAPHandler.Instance ().TR_XLarge_Diamonds_Pack.getPurchaseId ());
		}

		void OnBuy5Click ()
		{
				IAPHandler.Instance ().purchaseProduct (IAPHandler.Instance ().TR_XXLarge_Diamonds_Pack.getPurchaseId ());
		}

		void BackToRevival ()
		{
				// The popup state is reset to none first, then the GUI returns to the revival
				// state.
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_REVIVAL;
		}

}
