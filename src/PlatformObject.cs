/// <summary>
/// A piece of track. Its "Length" child's box gives the length along the track (z) and, on a
/// slope, the height it climbs or drops (y). A turn piece's track goes on sideways from its middle.
/// </summary>
public class PlatformObject : InfiniteObject
{
	public bool leftTurn;
	public bool rightTurn;
	public PlatformSlope slope;
}
