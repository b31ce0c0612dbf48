/// <summary>
/// An objective's progress, written to the objectives XML as InProgress, Completed or Claimed.
/// </summary>
public enum E_ObjectiveStatus
{
	E_InProgress,
	E_Completed,
	E_Claimed,
}
