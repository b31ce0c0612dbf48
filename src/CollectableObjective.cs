/// <summary>
/// One collect objective from the objectives XML: the count needed of each of the era's five
/// collectables.
/// </summary>
public struct CollectableObjective
{
	public int objctvID;
	public string objctvName;
	public string objctvTxt;
	public string objctvRewardType;
	public string objctvRewardAmount;
	public string objctvStatus;
	public int[] collectableCounts;
}
