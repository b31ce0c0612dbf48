/// <summary>
/// How often collectables appear on the track, from the objectives XML: every
/// CollectablesGenerationDistance metres there is a CollectablesProbalilty percent chance of one,
/// and the two percentages weigh objective against other collectables.
/// </summary>
[System.Serializable]
public struct CollectablesProbability
{
	public int CollectablesGenerationDistance;
	public int CollectablesProbalilty;
	public float OccurancceProbabilityOfObjectivesCollectables;
	public float OccurancceProbabilityOfNonObjectivesCollectables;
}
