/*
 * Multiplayer in-game HUD that shows both scores each frame and moves two markers vertically by
 * the normalised score gap.
 */
using UnityEngine;

public class MultiplayerInGame : MonoBehaviour {

	public tk2dTextMesh m_MyScore;
	public tk2dTextMesh m_OppScore;
	public Transform m_MyObject;
	public Transform m_OppObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		m_MyScore.text = Multiplayer.Instance.mMyScore.ToString();
		m_OppScore.text = Multiplayer.Instance.mOpponentScore.ToString();
		
		// The sign picks which marker rises. E.g. a ratio of 0.5 puts the rising marker at y 241.5
		// and the other at -228.5; Mathf.Lerp clamps beyond a magnitude of 1.
		float gapRatio = Multiplayer.Instance.mScoreDifference/Multiplayer.Instance.mMaxScoreDifference;
		
		if(gapRatio >= 0)
		{
			m_MyObject.localPosition = new Vector3(m_MyObject.localPosition.x, Mathf.Lerp(13,470,Mathf.Abs(gapRatio)),m_MyObject.localPosition.z);
			m_OppObject.localPosition = new Vector3(m_OppObject.localPosition.x, Mathf.Lerp(13,-470,Mathf.Abs(gapRatio)),m_OppObject.localPosition.z);	
		}
		else
		{
			m_MyObject.localPosition = new Vector3(m_MyObject.localPosition.x, Mathf.Lerp(13,-470,Mathf.Abs(gapRatio)),m_MyObject.localPosition.z);
			m_OppObject.localPosition = new Vector3(m_OppObject.localPosition.x, Mathf.Lerp(13,470,Mathf.Abs(gapRatio)),m_OppObject.localPosition.z);	
		}
	}
}
