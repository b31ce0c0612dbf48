/// <summary>
/// The two kinds of objectives. The collect kind is spelled three ways by its users; the other
/// spellings are the same value.
/// </summary>
public enum E_ObjectiveType
{
	E_Collectable,
	E_Chase,
	E_Collect = E_Collectable,
	E_Collectables = E_Collectable,
}
