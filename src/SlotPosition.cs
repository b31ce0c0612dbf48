/// <summary>
/// The three lanes of the track.
/// </summary>
public enum SlotPosition
{
	Left,
	Center,
	Right,
}
