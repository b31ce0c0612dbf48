/*
 * Fills the crystal and health bars by setting a tk2dClippedSprite's top-right clip, with the fill
 * fraction as the y value. Separate static instances serve single-player (Multiplayer state
 * E_None) and other modes, and Instance picks one by the current state. Health switches from the
 * normal bar to a critical bar once the collision count reaches one below PlayerController's
 * maximum, and revival switches it back.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {

	private static ProgressBar sInstance;
	private static ProgressBar mInstance;
	public GameObject CriticalHealth,HealthProgressBar;
	public GameObject CriticalHealthParent,HealthProgressParent;

	public static float health = 1;

	private tk2dClippedSprite sprite;
	private tk2dClippedSprite HealthSprite;
	private tk2dClippedSprite CriticalHealthSprite;
	public Vector2 _clipTopRight = new Vector2(1,1);


	void Start () 
	{

	}

	void Awake()
	{
		// Only the first bar registered for each mode is kept; later ones are ignored.
		if (Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_None)
		{
			if (sInstance == null)
				sInstance = this;
		}
		else
		{
			if (mInstance == null)
				mInstance = this;
		}
	}

	public static ProgressBar Instance
	{
		get
		{
			if (Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_None)
			{
				return sInstance;
			}
			else
			{
				return mInstance;
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{

	}

	public void init()
	{
		
	}

	public Vector2 clipTopRight
	{
		set
		{
			if (value != _clipTopRight){
				_clipTopRight  = new Vector2(value.x,value.y);
			}
		}
		get
		{
			return _clipTopRight;
		}
	}

	public void FillCrystalBar(float amount)
	{
		// Outside single-player this call does nothing.
		if (Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_None)
		{
			_clipTopRight = new Vector2(1, amount);
			if (transform.gameObject != null)
			{
				sprite = transform.gameObject.GetComponent<tk2dClippedSprite>();
				sprite.clipTopRight = _clipTopRight;
			}
		}
	}
	
	public void ClipHealthBar(float amount)
	{
		_clipTopRight = new Vector2(1,amount);

		// With maxCollisions 4, counts 0 to 2 clip the normal bar. At count 3 the normal bar is
		// hidden, the critical bar is shown, and then it is clipped.
		if(DataManager.instance.getCollisionCount()< PlayerController.instance.maxCollisions -1)
		{
			HealthSprite = HealthProgressBar.GetComponent<tk2dClippedSprite>();
			HealthSprite.clipTopRight = _clipTopRight;
		}
		else
		{
			if(DataManager.instance.getCollisionCount()== PlayerController.instance.maxCollisions -1)
			{
				HealthProgressParent.SetActive(false);
				CriticalHealthParent.SetActive(true);
			}
			if(CriticalHealth!=null)
			{
				CriticalHealthSprite = CriticalHealth.GetComponent<tk2dClippedSprite>();
				CriticalHealthSprite.clipTopRight = _clipTopRight;
			}
		}
		// Static, so every instance shares the last health fraction.
		health = amount;

	}

	private void setCollisionandhealtbar(float amount_)
	{
		// Amounts above 1 are capped to a full bar.
		if(amount_ > 1)
			amount_ = 1;
		clipTopRight = new Vector2(1,amount_);
		HealthSprite = HealthProgressBar.GetComponent<tk2dClippedSprite>();
		HealthSprite.clipTopRight = _clipTopRight;
		health = amount_;

		if(amount_ == 1 / PlayerController.instance.maxCollisions)
		{
			DataManager.instance.SetCollisionCount(3);
		}
		
		if(amount_ == 2 / PlayerController.instance.maxCollisions)
		{
			DataManager.instance.SetCollisionCount(2);
		}
		
		if(amount_ == 3 / PlayerController.instance.maxCollisions)
		{
			DataManager.instance.SetCollisionCount(1);
		}
		
		if(amount_ == 4 / PlayerController.instance.maxCollisions)
		{
			DataManager.instance.SetCollisionCount(0);
		}
	}

	public void HealthAfterRevival()
	{
		CriticalHealthParent.SetActive(false);
		HealthProgressParent.SetActive(true);
		// The count must be 0 before ClipHealthBar runs, so that it takes the normal-bar branch.
		DataManager.instance.SetCollisionCount(0);

		ClipHealthBar(1);
	}
}
