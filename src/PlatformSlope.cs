/// <summary>
/// Whether a platform is flat, climbs or descends.
/// </summary>
public enum PlatformSlope
{
	None = 0,
	Up,
	Down,
}
