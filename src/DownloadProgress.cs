/*
 * Drives a download progress bar and an era picture. init fetches the clipped sprite from Loader
 * and clips it to zero width. From then on, Update sets the clip's right edge from
 * AssetBundleManager's download progress every frame. EraImage picks the picture by the era stored
 * in GameInfo.
 */
using UnityEngine;

public class DownloadProgress : MonoBehaviour
{
		//Singleton.>> 
		public static DownloadProgress instance = null;
		void Awake ()
		{ 
				instance = this; 
		
		}
		//Singleton.<<


		tk2dClippedSprite m_Sprite;
		public GameObject Loader;
		Vector2 _clipTopRight = new Vector2 (1, 1);

		public tk2dSprite m_ImageSprite;

		/// <summary>
		/// Each listed era selects a sprite by name. Any other era leaves the current sprite
		/// unchanged.
		/// </summary>
		public void EraImage ()
		{
				if (GameInfo.Instance ().getEra () == SectionManager.E_Era.E_JURASSIC_ERA) {
						m_ImageSprite.SetSprite (m_ImageSprite.GetSpriteIdByName ("JurassicParkImage"));
				} else if (GameInfo.Instance ().getEra () == SectionManager.E_Era.E_FUTURISTIC_ERA) {
						m_ImageSprite.SetSprite (m_ImageSprite.GetSpriteIdByName ("FuturisticImage"));
				} else if (GameInfo.Instance ().getEra () == SectionManager.E_Era.E_ROMAN_ERA) {
						m_ImageSprite.SetSprite (m_ImageSprite.GetSpriteIdByName ("RomanImage"));
				} else if (GameInfo.Instance ().getEra () == SectionManager.E_Era.E_NEWYORKCITY_ERA) {
						m_ImageSprite.SetSprite (m_ImageSprite.GetSpriteIdByName ("NewYorkImage"));
				} else if (GameInfo.Instance ().getEra () == SectionManager.E_Era.E_SVARTALFNEIM_ERA) {
						m_ImageSprite.SetSprite (m_ImageSprite.GetSpriteIdByName ("NewYorkImage"));
				}

		}

		public void init ()
		{
				// An x of 0 clips the bar to nothing, so the bar starts empty.
				_clipTopRight = new Vector2 (0, 1);
				m_Sprite = Loader.GetComponent<tk2dClippedSprite> ();
				m_Sprite.clipTopRight = _clipTopRight;

		}
	
		// Update is called once per frame
		void Update ()
		{
				// Progress becomes the x of the clip's top-right corner, so a value of 0.5 shows
				// half the bar. Until init has run, m_Sprite is null and only the field is
				// updated.
				_clipTopRight = new Vector2 (AssetBundleManager.Instance ().getDownloadProgress (), 1f);
				if (m_Sprite != null) {
						m_Sprite.clipTopRight = _clipTopRight;
			
				}
		}

		//--------------------------------
		public Vector2 clipTopRight {
				get { return _clipTopRight; }
				// Stores the value only when it differs, and does not push it to the sprite.
				// Update replaces the field each frame anyway.
				set {
						if (value != _clipTopRight) {
								_clipTopRight = new Vector2 (value.x, value.y);
				
						}
				}
		}

		void AbortDownload ()
		{
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_ABORTDOWNLOAD;
		}

}
