/// <summary>
/// Scenery placed beside the platform of the same local index.
/// </summary>
public class SceneObject : InfiniteObject
{
}
