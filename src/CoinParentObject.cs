/*
 * Spins each child coin of this object about its Y axis every frame, fans their starting angles
 * apart, and reactivates hidden coins whenever the object is enabled again.
 */
using UnityEngine;
using System.Collections.Generic;




public class CoinParentObject : MonoBehaviour {

    List<Transform> m_coins;
    private float m_rotationDiff = 20.0f;
    private float speed = 3.0f;
    private bool rotate = true;

	// Use this for initialization
	void Start () {
        m_coins = new List<Transform>();

        float m_rotatio = 0.0f;
        for (int i = 0; i < transform.childCount; i++ )
        {
            m_coins.Add(transform.GetChild(i));
            // Each child starts 20 degrees past the previous one: 0, 20, 40 and so on.
            m_coins[i].Rotate(0.0f, m_rotatio, 0.0f);
            m_rotatio += m_rotationDiff;
        }
	}

    void OnEnable()
    {
        // The first OnEnable runs before Start builds m_coins, hence the null check.
        if (m_coins != null && m_coins.Count > 0)
        {
            for (int i = 0; i < m_coins.Count; i++)
            {
                if (!m_coins[i].gameObject.activeSelf)
                {
                    m_coins[i].gameObject.SetActive(true);
                }
            }
        }
    }
    void Update()
    {
        if (rotate)
        {
            if (m_coins.Count > 0)
            {
                foreach (Transform coin in m_coins)
                {
                    // Turns 3 degrees per frame, so the spin speed follows the frame rate.
                    coin.Rotate(0, speed, 0);
                }
            }
        }
    }
}
