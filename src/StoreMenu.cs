/*
 * Switches the store between its coin and crystal purchase panels, which Start finds by name, and
 * returns to the main menu on back.
 */
using UnityEngine;

public class StoreMenu : MonoBehaviour 
{
	GameObject IAPCoin;
	GameObject IAPCrystal;

	public GameObject m_mainMenu;
	public GameObject m_storeMenu;

	// Use this for initialization
	void Start () 
	{
		IAPCoin = GameObject.Find ("IAP_coin");
		IAPCrystal = GameObject.Find ("IAP_crystal");
		// GameObject.Find locates only active objects, so both panels must be active at scene
		// start. The coin panel is then hidden so crystals show first.
		IAPCoin.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void IAP_coin()
	{
		IAPCoin.SetActive (true);
		IAPCrystal.SetActive (false);
	}

	void IAP_crystal()
	{
		IAPCoin.SetActive (false);
		IAPCrystal.SetActive (true);	
	}


	void OnBackButton()
	{
		m_mainMenu.SetActive (true);
		m_storeMenu.SetActive (false);
	}
}
