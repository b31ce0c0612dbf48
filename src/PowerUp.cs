using UnityEngine;

/// <summary>
/// The power-up upgrade screen. Each power has a level (0 to maxLevel), a duration in whole
/// seconds and the coin cost of its next level. An upgrade pays that cost, raises the level by one
/// and the duration by durationStep seconds, doubles the next cost, and saves. Rows, in the order
/// of the text arrays: magnet, double coin, invisible cloak, crystal shield, speeding bullet,
/// health pack.
/// </summary>
public class PowerUp : MonoBehaviour
{
	public static bool m_powerUpFlag;

	public int maxLevel = 5;
	public float durationStep = 2f;

	public tk2dTextMesh m_Coins;
	public tk2dTextMesh[] m_levelText;
	public tk2dTextMesh[] m_durationText;
	public tk2dTextMesh[] m_costText;

	void OnEnable()
	{
		m_powerUpFlag = true;
	}

	void Update()
	{
		m_Coins.text = GameInfo.Instance().getTotalCoins().ToString();
		// Opening the screen, or an upgrade, asks for the rows to be shown afresh.
		if(m_powerUpFlag)
		{
			m_powerUpFlag = false;
			for(int i = 0; i < m_levelText.Length; i++)
			{
				m_levelText[i].text = "Level " + (int)getLevel(i) + "/" + maxLevel;
				m_durationText[i].text = getDuration(i) + " s";
				m_costText[i].text = getLevel(i) < maxLevel ? getCost(i).ToString() : "MAX";
			}
		}
	}

	void UpgradeMagnet() { upgrade(0); }
	void UpgradeDoubleCoin() { upgrade(1); }
	void UpgradeInvisibleCloak() { upgrade(2); }
	void UpgradeCrystalShield() { upgrade(3); }
	void UpgradeSpeedingBullet() { upgrade(4); }
	void UpgradeHealthPack() { upgrade(5); }

	void upgrade(int power)
	{
		if(getLevel(power) >= maxLevel)
			return;
		float cost = getCost(power);
		if(GameInfo.Instance().getTotalCoins() < cost)
		{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NOTENOUGHCOINS;
			return;
		}
		GameInfo.Instance().setTotalCoins(-(int)cost);
		setValues(power, getLevel(power) + 1, getDuration(power) + durationStep, cost * 2);
		GameInfo.Instance().saveData();
		m_powerUpFlag = true;
	}

	float getLevel(int power)
	{
		GameInfo info = GameInfo.Instance();
		switch(power)
		{
		case 0: return info.getMagnet();
		case 1: return info.getDoubleCoin();
		case 2: return info.getInvisibleCloak();
		case 3: return info.getCrystalShield();
		case 4: return info.getBulletSpeed();
		default: return info.getHealthPack();
		}
	}

	float getDuration(int power)
	{
		GameInfo info = GameInfo.Instance();
		switch(power)
		{
		case 0: return info.getMagnetdur();
		case 1: return info.getDoubledur();
		case 2: return info.getInvincibledur();
		case 3: return info.getCrystaldur();
		case 4: return info.getSpeeddur();
		default: return info.getHealthdur();
		}
	}

	float getCost(int power)
	{
		GameInfo info = GameInfo.Instance();
		switch(power)
		{
		case 0: return info.getMagnetCost();
		case 1: return info.getDoubleCost();
		case 2: return info.getInvincibleCost();
		case 3: return info.getCrystalCost();
		case 4: return info.getSpeedCost();
		default: return info.getHealthCost();
		}
	}

	void setValues(int power, float level, float duration, float cost)
	{
		GameInfo info = GameInfo.Instance();
		switch(power)
		{
		case 0: info.setMagnet(level); info.setMagnetdur(duration); info.setMagnetCost(cost); break;
		case 1: info.setDoubleCoin(level); info.setDoubleCoindur(duration); info.setDoubleCoinCost(cost); break;
		case 2: info.setInvisibleCloak(level); info.setInvincibledur(duration); info.setInvincibleCost(cost); break;
		case 3: info.setCrystalSheild(level); info.setCrystaldur(duration); info.setCrystalCost(cost); break;
		case 4: info.setBulletSpeeding(level); info.setSpeeddur(duration); info.setSpeedCost(cost); break;
		default: info.setHealthPack(level); info.setHealthdur(duration); info.setHealthCost(cost); break;
		}
	}
}
