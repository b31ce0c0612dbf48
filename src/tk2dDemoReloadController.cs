using UnityEngine;

/// <summary>
/// Only included in 2D Toolkit demos. Used to restart level.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour {
	/// <summary>
	/// Reloads the active scene, putting the demo back to its starting state.
	/// </summary>
	void Reload() {
		Application.LoadLevel(Application.loadedLevel);
	}	
}
