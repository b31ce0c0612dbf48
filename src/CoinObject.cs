/*
 * A coin that counts itself as collected when the player comes within a small box around it, or
 * when a trigger on the "CoinMagnet" layer touches it. Both paths add one to the coin count, add
 * one to the achievement count unless the player is in a portal, and call setTotalCoins(1). A
 * direct pickup hides the coin at once. A magnet pickup moves the coin under the player, slides it
 * to a point above the player, and then restores its parent and position before hiding it.
 */
using UnityEngine;

public class CoinObject : MonoBehaviour
{
    private bool collect;

    private Vector3 collectPoint;

    private Vector3 startLocalPosition;

    private Transform parent;

    public CoinObject()
    {
    }

    public void Start()
    {
        this.parent = this.transform.parent;
        this.startLocalPosition = this.transform.localPosition;
        // The point is in the player's local space, one unit up, because a magnet pickup makes the
        // coin a child of the player.
        this.collectPoint = new Vector3(0f, 1f, 0f);
        this.collect = false;
    }

    public void OnEnable()
    {
        // Resets the flag so that a coin which was hidden and then re-enabled can be collected
        // again.
        this.collect = false;
    }

    public void Update()
    {
        if (this.collect)
        {
            if (this.transform.localPosition != this.collectPoint)
            {
                // Moves at most 0.5 units per frame, so a gap of 2 units closes in 4 frames.
                // MoveTowards returns the target exactly once it is in reach, so the equality
                // check is eventually met.
                this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, this.collectPoint, 0.5f);
            }
            else
            {
                this.collect = false;
                // Restores the parent and position recorded in Start, so the coin is back in its
                // place when it is next enabled.
                this.transform.parent = this.parent;
                this.transform.localPosition = this.startLocalPosition;
                base.gameObject.SetActive(false);
            }
        }
        else
        {
            // While the coin is flying, this proximity check is skipped, so the coin is not
            // counted a second time. The box is measured in the player's space: |x| ≤ 1, −2 ≤ y ≤
            // 3 and |z| ≤ 2.
            Vector3 inPlayerSpace = PlayerController.instance.transform.InverseTransformPoint(this.transform.position);
            if (Mathf.Abs(inPlayerSpace.x) <= 1f && inPlayerSpace.y >= -2f && inPlayerSpace.y <= 3f && Mathf.Abs(inPlayerSpace.z) <= 2f)
            {
                GameInfo.Instance().setCoins(GameInfo.Instance().getCoins() + 1);
                if (!PlayerController.instance.m_isInPortal)
                {
                    GameInfo.Instance().setAchivementCoins(GameInfo.Instance().getAchivementCoins() + 1);
                }
                GameInfo.Instance().setTotalCoins(1);
                this.collectCoin();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // The !collect check stops a coin that is already flying from being counted again.
        if (other.gameObject.layer == LayerMask.NameToLayer("CoinMagnet") && !this.collect)
        {
            GameInfo.Instance().setCoins(GameInfo.Instance().getCoins() + 1);
            if (!PlayerController.instance.m_isInPortal)
            {
                GameInfo.Instance().setAchivementCoins(GameInfo.Instance().getAchivementCoins() + 1);
            }
            GameInfo.Instance().setTotalCoins(1);
            this.collectCoinPowerup();
        }
    }

    public void collectCoinPowerup()
    {
        PlayerController.instance.coinCollected();
        this.transform.parent = PlayerController.instance.transform;
        this.collect = true;
    }

    public void collectCoin()
    {
        PlayerController.instance.coinCollected();
        base.gameObject.SetActive(false);
    }
}
