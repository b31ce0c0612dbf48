/*
 * Runs a swipeable character carousel. A single-touch horizontal drag inside m_rect slides
 * m_parentObject 1400 units with iTween, moves the blue highlight dot, and shows the selected
 * label, the purchase button or the use button for the character now in view, based on what
 * GameInfo reports. m_acceptInput stays false while a slide runs, and the tween's oncomplete
 * callback, enableCharacterInfo, turns it back on and shows the info panel. Purchase spends coins
 * and saves; UseMe stores the choice and respawns the character. Both are reached here only
 * through the debug OnGUI buttons.
 */
using System.Collections.Generic;

using UnityEngine;

public class CharacterSelection : MonoBehaviour
{
	private Vector2 touchStartPosition;

	public GameObject m_parentObject;

	public GameObject m_characterInfo;

	public GameObject m_selectedText;

	public GameObject m_purchaseBtn;

	public GameObject m_useMeBtn;

	public string m_cost;

	/// <summary>
	/// Index shared by m_characters, m_dots and GameInfo's character ids. The guards in Next and
	/// Prev keep it between 0 and m_characters.Count - 1.
	/// </summary>
	private int activeCharacter;

	private bool m_isSelected;

	private bool m_useMe;
	
	private enum CurrCharacter
	{
		E_NONE,
		E_MADSCIENTIST,
		E_FEMALESCIENTIST,
		E_BADMANSCIENTIST,
		E_SCIENTIST
	}
	
	public Vector2 swipeDistance = new Vector2(15f, 15f);
	
	public List<GameObject> m_characters = new List<GameObject>();

	public tk2dTextMesh m_charTitle;

	public tk2dTextMesh m_charCost;
	
	public List<tk2dSprite> m_dots;

	private Ray ray;

	private RaycastHit hit;
	
	/// <summary>
	/// Integer division makes y zero, and the height drops a third of the screen. On a
	/// 960-pixel-tall screen that is y 0 and height 640. Touches outside this rect are ignored
	/// entirely.
	/// </summary>
	private Rect m_rect = new Rect(10f, Screen.height / 4 - Screen.height / 4, Screen.width, Screen.height - Screen.height / 3);

	private bool m_acceptInput;

	// Set once a touch has paged the carousel, so the rest of that touch pages no further.
	private bool m_swiped;

	private CurrCharacter m_currCharacter = CurrCharacter.E_MADSCIENTIST;

	/// <summary>
	/// Integer arithmetic: a 960-pixel-tall screen gives 1920 / 100 = 19 pixels before a move
	/// counts as a drag.
	/// </summary>
	private float dragDistance = Screen.height * 2 / 100;

	/// <summary>
	/// Each time the screen opens it resets to character 0, so OnDisable can blacken every dot and
	/// only dot 0 needs to turn blue again.
	/// </summary>
	private void OnEnable()
	{
		if (AddsController.instance.showAds)
		{
			AddsController.instance.showBottomBannerAd();
		}
		
		m_dots[0].SetSprite(m_dots[0].GetSpriteIdByName("blue_dot"));
		
		activeCharacter = 0;

		float z = m_parentObject.transform.localPosition.z;
		
		// Only x and y are reset; keeping z preserves the carousel's depth.
		m_parentObject.transform.localPosition = new Vector3(0f, 0f, z);
		
		setCharactersInfo(activeCharacter);

		m_acceptInput = true;
	}

	private void Start()
	{
		m_acceptInput = true;
		// m_isSelected is set here only when character 0 is the stored selection;
		// setCharactersInfo updates it for the others.
		if (activeCharacter == GameInfo.Instance().getSelectedCharacter())
		{
			m_isSelected = true;
		}
	}
	
	private void Update()
	{
		// Two or more fingers are ignored, so pinches never page the carousel.
		if (Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			if (!m_rect.Contains(touch.position))
			{
				return;
			}

			if (touch.phase == TouchPhase.Began && m_acceptInput)
			{
				// A new swipe is only taken while no slide is running, so a touch that begins
				// mid-slide pages nothing.
				touchStartPosition = touch.position;
				m_swiped = false;
			}
			else if (touch.phase == TouchPhase.Moved && !m_swiped)
			{
				Vector2 drag = touch.position - touchStartPosition;
				// A zero horizontal drag becomes 1 before the tests. If the vertical drag passes
				// the threshold, the horizontal-dominance test then fails and nothing pages.
				if (drag.x == 0f)
				{
					drag.x = 1f;
				}

				// Waits until either axis passes dragDistance. With 19, a move of (10, 5) does
				// nothing, while (-25, 5) goes on to Next.
				if (!(Mathf.Abs(drag.x) > dragDistance) && !(Mathf.Abs(drag.y) > dragDistance))
				{
					return;
				}

				// Only mostly-horizontal drags page. Dragging right shows the previous character
				// and dragging left shows the next.
				if (Mathf.Abs(drag.x) > Mathf.Abs(drag.y))
				{
					if (touch.position.x > touchStartPosition.x && m_acceptInput)
					{
						Prev();
						m_swiped = true;
					}
					else if (touch.position.x < touchStartPosition.x && m_acceptInput)
					{
						Next();
						m_swiped = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Character 0 is free, so it never shows the purchase button or cost: it shows the selected
	/// label or the use button. Any other character shows, in order of checks: purchase plus cost
	/// if neither owned nor selected, the selected label if selected, or the use button if owned.
	/// The title and cost text follow from setCharacterAttrib.
	/// </summary>
	private void setCharactersInfo(int id)
	{
		if (activeCharacter == 0)
		{
			if (activeCharacter == GameInfo.Instance().getSelectedCharacter())
			{
				m_isSelected = true;
				m_selectedText.SetActive(true);
				m_purchaseBtn.SetActive(false);
				m_useMeBtn.SetActive(false);
			}
			else
			{
				m_useMe = true;
				m_selectedText.SetActive(false);
				m_purchaseBtn.SetActive(false);
				m_useMeBtn.SetActive(true);
			}
			m_charCost.transform.parent.gameObject.SetActive(false);
			setCharacterAttrib(activeCharacter);
			return;
		}
		if (!GameInfo.Instance().isCharPurchased(activeCharacter) && activeCharacter != GameInfo.Instance().getSelectedCharacter())
		{
			m_useMe = false;
			m_selectedText.SetActive(false);
			m_purchaseBtn.SetActive(true);
			m_charCost.transform.parent.gameObject.SetActive(true);
			m_useMeBtn.SetActive(false);
		}
		else if (activeCharacter == GameInfo.Instance().getSelectedCharacter())
		{
			m_isSelected = true;
			m_charCost.transform.parent.gameObject.SetActive(false);
			m_selectedText.SetActive(true);
			m_purchaseBtn.SetActive(false);
			m_useMeBtn.SetActive(false);
		}
		else if (GameInfo.Instance().isCharPurchased(activeCharacter))
		{
			m_useMe = true;
			m_charCost.transform.parent.gameObject.SetActive(false);
			m_selectedText.SetActive(false);
			m_purchaseBtn.SetActive(false);
			m_useMeBtn.SetActive(true);
		}
		setCharacterAttrib(activeCharacter);
	}

	
	// Update Costs.
	private void setCharacterAttrib(int id)
	{
		switch (id)
		{
		case 0:
			m_cost = "0";
			m_charTitle.text = "Dr. Crazy";
			break;
		case 1:
			m_cost = "10000";
			m_charTitle.text = "Angela Finn";
			m_charCost.text = "10000";
			break;
		case 2:
			m_cost = "15000";
			m_charTitle.text = "Sludge Maston";
			m_charCost.text = "15000";
			break;
		case 3:
			m_cost = "20000";
			m_charTitle.text = "Hank";
			m_charCost.text = "20000";
			break;
		}

	}

	
	private void Next()
	{
		// Stops at the last character and while a slide is still running.
		if (m_characters.Count <= activeCharacter + 1 || !m_acceptInput)
		{
			return;
		}
		m_characterInfo.SetActive(false);
		Vector3 position = m_parentObject.transform.position;
		
		// Moving the parent left by one 1400-unit page brings the next character into view.
		position.x -= 1400f;
		if (AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log("Pos: " + position);
		}
		
		// At speed 10000 a 1400-unit move takes about 0.14 seconds. The oncomplete callback is
		// sent to this gameObject so enableCharacterInfo re-enables input.
		iTween.MoveTo(m_parentObject, iTween.Hash(new object[]
		                                          {
			"position",
			position,
			"speed",
			10000f,
			"easetype",
			iTween.EaseType.linear,
			"oncomplete",
			"enableCharacterInfo",
			"onCompleteTarget",
			base.gameObject
		}));

		m_dots[activeCharacter].SetSprite(m_dots[activeCharacter].GetSpriteIdByName("black_dot"));
		activeCharacter++;
		// Dots share activeCharacter's index, so m_dots needs at least as many entries as
		// m_characters.
		m_dots[activeCharacter].SetSprite(m_dots[activeCharacter].GetSpriteIdByName("blue_dot"));

		setCharactersInfo(activeCharacter);

		// Cleared after the buttons refresh, which blocks further paging, and new touch starts in
		// Update, until the tween finishes.
		m_acceptInput = false;
	}

	
	/// <summary>
	/// Mirror of Next: stops at index 0 and slides the parent right by one page.
	/// </summary>
	private void Prev()
	{
		if (activeCharacter == 0 || !m_acceptInput)
		{
			return;
		}
		m_characterInfo.SetActive(false);
		Vector3 position = m_parentObject.transform.position;

		position.x += 1400f;

		iTween.MoveTo(m_parentObject, iTween.Hash(new object[]
		                                          {
			"position",
			position,
			"speed",
			10000f,
			"easetype",
			iTween.EaseType.linear,
			"oncomplete",
			"enableCharacterInfo",
			"onCompleteTarget",
			base.gameObject
		}));

	    m_dots[activeCharacter].SetSprite(m_dots[activeCharacter].GetSpriteIdByName("black_dot"));
        activeCharacter--;
        m_dots[activeCharacter].SetSprite(m_dots[activeCharacter].GetSpriteIdByName("blue_dot"));

		setCharactersInfo(activeCharacter);

		m_acceptInput = false;
	}
	
	/// <summary>
	/// Called by iTween when a slide finishes, ending the input lock that Next or Prev set.
	/// </summary>
	public void enableCharacterInfo()
	{
		m_characterInfo.SetActive(true);
		m_acceptInput = true;
	}

	private void Purchase()
	{
		// The cost comes from m_cost as last set by setCharacterAttrib. With 12000 coins,
		// character 1 (10000) passes the check and setTotalCoins receives -10000.
		if (GameInfo.Instance().getTotalCoins() >= int.Parse(m_cost))
		{
			GameInfo.Instance().setTotalCoins(-int.Parse(m_cost));
			GameInfo.Instance().setCharacterPurchased(activeCharacter);
			GameInfo.Instance().saveData();
			// Refreshes the buttons so the newly owned character shows the use button instead of
			// purchase.
			setCharactersInfo(activeCharacter);
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_CHARACTERPURCHASESUCCESS;
		}
		else
		{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NOTENOUGHCOINS;
		}
		// An analytics event is logged whenever GameInfo reports the character as purchased after
		// this attempt.
		switch (activeCharacter)
		{
		case 0:
			if (GameInfo.Instance().isCharPurchased(0))
			{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SHOP, FlurryManager.SHOP_PARAMETER_CHARACTERS, "Purchased Mad Scientist Character");
			}
			break;
		case 1:
			if (GameInfo.Instance().isCharPurchased(1))
			{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SHOP, FlurryManager.SHOP_PARAMETER_CHARACTERS, "Purchased Lady Scientist Character");
			}
			break;
		case 2:
			if (GameInfo.Instance().isCharPurchased(2))
			{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SHOP, FlurryManager.SHOP_PARAMETER_CHARACTERS, "Purchased BadMan Scientist Character");
			}
			break;
		case 3:
			if (GameInfo.Instance().isCharPurchased(3))
			{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SHOP, FlurryManager.SHOP_PARAMETER_CHARACTERS, "Purchased Simple Scientist Character");
			}
			break;
		}
	}

	/// <summary>
	/// The choice is stored and saved first. The lab and game spawns then read it back from
	/// GameInfo before the buttons refresh to the selected label.
	/// </summary>
	private void UseMe()
	{
		GameInfo.Instance().setSelectedCharacter(activeCharacter);
		GameInfo.Instance().saveData();
		LabManager.instance.spwanLabCharacter(GameInfo.Instance().getSelectedCharacter());
		GameManager.instance.spawnCharacter();
		setCharactersInfo(activeCharacter);
	}
	
	/// <summary>
	/// Drawn only in debug mode. The unlabeled-action buttons only display state; Next, Prev,
	/// Purchase and Use Me trigger actions.
	/// </summary>
	private void OnGUI()
	{
		if (AssetBundleManager.Instance().isDebug)
		{
			if (GUILayout.Button("NextCharacter"))
			{
				Next();
			}
			if (GUILayout.Button("PrevCharacter"))
			{
				Prev();
			}
			if (GUILayout.Button("Purchase"))
			{
				Purchase();
			}
			GUILayout.Button("TitleScientist");
			GUILayout.Button("Cost" + m_cost);
			GUILayout.Button("Health100");
			GUILayout.Button("IsSelected" + m_isSelected);
			if (GUILayout.Button("Use Me" + m_useMe))
			{
				UseMe();
			}
		}
	}
	
	private void OnDisable()
	{
		// Expects m_dots to hold at least four entries.
		for(int i=0; i <= 3; i++)
		{
			m_dots[i].SetSprite(m_dots[i].GetSpriteIdByName("black_dot"));
		} 
	}
}
