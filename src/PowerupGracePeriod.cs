/// <summary>
/// Whether the short grace time after a power-up ends is running.
/// </summary>
public enum PowerupGracePeriod
{
	E_None = 0,
	E_PowerupGracePeriod,
}
