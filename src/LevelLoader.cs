/*
 * Loads the "TimeRunner" scene asynchronously on start and fills a clipped sprite from the left in
 * step with load progress. Each ChangeLoadingState call starts a new load; SciSplashScreen shows
 * its sprite for one second before doing so.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour 
{
	private enum Loader
	{
		E_NONE = 0,
		E_SCISPLASHSCREEN,
		E_LOADING,
	};
	public tk2dClippedSprite m_Sprite;
	Vector2 _clipTopRight = new Vector2(1, 1);
	Loader m_loader;
	void Start()
	{
		ChangeLoadingState(Loader.E_LOADING);
	}
	AsyncOperation async;
	IEnumerator loadLevel()
	{
	 	async = Application.LoadLevelAsync("TimeRunner");
		yield return async;
		MyDebug.Log("Loaded Level");
	}
	public tk2dSprite m_sciSplashScreen;
	IEnumerator SciSplashScreen()
	{
		m_sciSplashScreen.gameObject.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		m_sciSplashScreen.gameObject.SetActive(false);
		ChangeLoadingState(Loader.E_LOADING);
		MyDebug.Log("SCISPLASH");
	}
	void Update()
	{
		if(m_Sprite != null && m_loader == Loader.E_LOADING)
		{
			// The sprite's right edge follows progress; at 0.45 the sprite shows 45 percent of its
			// width.
			_clipTopRight = new Vector2(async.progress, 1);
			m_Sprite.clipTopRight = _clipTopRight;
		}
	}
	void ChangeLoadingState(Loader m_state)
	{
		m_loader = m_state;
		StartCoroutine(loadLevel());
	}
}
