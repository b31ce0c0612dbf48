/// <summary>
/// The two kinds of pooled track objects.
/// </summary>
public enum ObjectType
{
	Platform,
	Scene,
}
