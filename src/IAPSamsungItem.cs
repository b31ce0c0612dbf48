/// <summary>
/// One store item as the Samsung billing plug-in describes it.
/// </summary>
public class IAPSamsungItem
{
	public string ProductID;
	public string Name;
	public string Description;
	public string Price;
}
