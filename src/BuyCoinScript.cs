/*
 * Fills and runs the coin-pack store screen. Each time it is enabled, it decides whether the
 * return-to-revival button shows, may show a bottom banner ad, raises the game manager's
 * notification flag, and then rebuilds the five pack buttons from IAPHandler pack data. Update
 * copies the coin and diamond totals from GameInfo into the header every frame. The click handlers
 * either switch GUIStateManager states or pass a pack's purchase id to IAPHandler. Awake stores
 * the most recently awakened instance in the static field, and other code reaches this screen
 * through that field.
 */
using UnityEngine;

public class BuyCoinScript : MonoBehaviour
{
		public tk2dTextMesh m_DiamondText;
		public tk2dTextMesh m_CoinText;
		public GameObject m_Notification;
		public GameObject m_CoinParent;
		public GameObject m_BackToRevivalButton;

		//Singleton.>> 
		public static BuyCoinScript instance = null;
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
		/// Runs every time the screen is shown, so pack names, prices and the current offer are
		/// read again on each visit, not once at load.
		/// </summary>
		void OnEnable ()
		{
				// The return button shows only while the player is in the death state. In any
				// other game state it is hidden.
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
		
				// Pack indices run from 1 to 5 and must match both getCoinInfo and the children
				// named BuyCoins1 to BuyCoins5 under m_CoinParent. If a child is missing,
				// FindChild returns null and the chained call throws.
				for (int i=1; i<=5; i++) {
						IAPHandler.PackInfo packInfo = IAPHandler.Instance ().getCoinInfo (i);
								
						string buy = "BuyCoins" + i;
						Transform BtnCoins = m_CoinParent.transform.FindChild (buy).FindChild ("Bg");

						tk2dTextMesh coinsPackName;
						coinsPackName = BtnCoins.FindChild ("name").GetComponent<tk2dTextMesh> ();
						coinsPackName.text = packInfo.name;
						coinsPackName.Commit ();

						tk2dTextMesh coinsPackQuantity;
						coinsPackQuantity = BtnCoins.FindChild ("quantity").GetComponent<tk2dTextMesh> ();
						coinsPackQuantity.text = "Coins:" + packInfo.quantity;
						coinsPackQuantity.Commit ();
			
						
						// All three price layouts are hidden first. Whichever branch runs below
						// then turns on only its own layout, even if the offer has changed since
						// the last visit.
						Transform BuyNormal=BtnCoins.FindChild ("BuyNormal");
						BuyNormal.gameObject.SetActive(false);
						Transform BuyDiscount=BtnCoins.FindChild ("BuyDiscount");
						BuyDiscount.gameObject.SetActive(false);
						Transform Discount=BtnCoins.FindChild ("Discount");
						Discount.gameObject.SetActive(false);
				
						// Pack 1 always shows its normal price. Packs 2 to 5 switch to the
						// discount layout only while the current coin offer is not NONE. For
						// example, if the offer's numeric value were 20, pack 3 would show
						// cost_default as old_cost, getCost() as new_cost and "20%".
						if (i == 1 || IAPHandler.Instance ().getCurrentCoinOffer () == IAPHandler.OfferPercent.NONE) {
								//Normal

								BuyNormal.gameObject.SetActive(true);
		
								tk2dTextMesh coinsPackCost;
								coinsPackCost = BuyNormal.FindChild ("cost").GetComponent<tk2dTextMesh> ();
								coinsPackCost.text = "$" + packInfo.cost_default;
								coinsPackCost.Commit ();
						} else {
								//Discounted

						
								Discount.gameObject.SetActive(true);
								BuyDiscount.gameObject.SetActive(true);
								
								tk2dTextMesh coinsPackOldCost;
								coinsPackOldCost = BuyDiscount.FindChild ("old_cost").GetComponent<tk2dTextMesh> ();
								coinsPackOldCost.text = "$" + packInfo.cost_default;
								coinsPackOldCost.Commit ();

								tk2dTextMesh coinsPackNewCost;
								coinsPackNewCost = BuyDiscount.FindChild ("new_cost").GetComponent<tk2dTextMesh> ();
								coinsPackNewCost.text = "$" + packInfo.getCost ();
								coinsPackNewCost.Commit ();

								tk2dTextMesh coinsPackOfferAmount;
								coinsPackOfferAmount = Discount.FindChild ("amount").GetComponent<tk2dTextMesh> ();
								// Casting the offer enum to int means its numeric value is the
								// percentage printed.
								coinsPackOfferAmount.text = "" + (int)IAPHandler.Instance ().getCurrentCoinOffer () + "%";
								coinsPackOfferAmount.Commit ();
						}
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Refreshed every frame, so the counters follow any change to the totals while the
				// screen is open.
				m_CoinText.text = GameInfo.Instance ().getTotalCoins ().ToString ();
				m_DiamondText.text = GameInfo.Instance ().getDiamond ().ToString ();
		}

		void OnDiamondFrameClick ()
		{
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DIAMONDS;
		}

		void OnPowerUpClick ()
		{
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_POWERUP;
				PowerUp.m_powerUpFlag = true;
		}

		void OnMainMenuClick ()
		{
				// While the lab object is active, the main-menu button goes back through
				// EraSelection instead of GameManager.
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
				MyDebug.Log ("===================>> Coin OnBuy1Click");
				// Pack 1 is never shown discounted in updateValues, and it is bought by its plain
				// id. Packs 2 to 5 ask their pack for getPurchaseId() instead.
				IAPHandler.Instance ().purchaseProduct (IAPHandler.Instance ().TR_Small_Coins_Pack.id);
		}

		void OnBuy2Click ()
		{
				IAPHandler.Instance ().purchaseProduct (IAPHandler.Instance ().TR_Medium_Coins_Pack.getPurchaseId ());
		}

		void OnBuy3Click ()
		{
				IAPHandler.Instance ().purchaseProduct (IAPHandler.Instance ().TR_Large_Coins_Pack.getPurchaseId ());
		}

		void OnBuy4Click ()
		{
				IAPHandler.Instance ().purchaseProduct (IAPHandler.Instance ().TR_XLarge_Coins_Pack.getPurchaseId ());
		}

		void OnBuy5Click ()
		{
				IAPHandler.Instance ().purchaseProduct (IAPHandler.Instance ().TR_XXLarge_Coins_Pack.getPurchaseId ());
		}

		void BackToRevival ()
		{
				// Clears any popup state before moving the GUI back to the revival state.
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_REVIVAL;
		}

}
