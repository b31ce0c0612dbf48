/// <summary>
/// One chase objective from the objectives XML: the gap to the chaser, in metres, to reach.
/// </summary>
public struct ChaseObjective
{
	public int objctvID;
	public string objctvName;
	public string objctvTxt;
	public string objctvRewardType;
	public string objctvRewardAmount;
	public string objctvStatus;
	public int chaseDistance;
}
