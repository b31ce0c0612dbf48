/// <summary>
/// What ended the run.
/// </summary>
public enum GameOverType
{
	Wall,
	Pit,
	Waterfall,
	Trex,
	Gameover,
}
