/// <summary>
/// The power-ups a run can hold. E_None is 0 and the five pickup powers follow in the order of
/// PowerUpController.m_PowerUpProgressBarIcon (index = value - 1); god mode, given after a revival,
/// has no icon. E_NONE is the same value under the spelling PlayerAnimation uses.
/// </summary>
public enum PowerType
{
	E_None = 0,
	E_CrystalShield,
	E_DoubleCoin,
	E_InvincibleCloack,
	E_Magnet,
	E_SpeedingBullet,
	E_GodMode,
	E_NONE = E_None,
}
