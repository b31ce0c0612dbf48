/*
 * Fills a clipped progress bar from the multiplayer room setup progress, read every frame as a
 * percentage.
 */
using UnityEngine;

public class WaitingProgress : MonoBehaviour {
	public GameObject                 m_Progress;
	private tk2dClippedSprite         m_Sprite;
	private Vector2                   _clipTopRight= new Vector2(0,1);
	
	public static WaitingProgress instance = null;
	void Awake(){
		instance = this;
	}
	
	void Start () {
		m_Sprite = m_Progress.GetComponent<tk2dClippedSprite>();
	}

	public void init () {
		if(m_Sprite == null)
		{
			// Fetches the sprite here in case init runs before Start.
			m_Sprite = m_Progress.GetComponent<tk2dClippedSprite>();
		}
		// Resets the bar to zero width.
		_clipTopRight= new Vector2(0,1);
		m_Sprite.clipTopRight = _clipTopRight;
	}
	
	void Update () {
		// A progress of 45 puts the clip's right edge at 0.45, showing 45% of the sprite's width.
		m_Sprite.clipTopRight = new Vector2(Multiplayer.Instance.mRoomSetupProgress/100f,1);
	}
	
	public Vector2 clipTopRight {
		get {
			return _clipTopRight;
		}
		set {
			if (value != _clipTopRight){
				_clipTopRight = new Vector2(value.x,value.y);
			}
		}
	}
}
