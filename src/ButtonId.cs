using UnityEngine;

/// <summary>
/// Tells an objective row's Claim button which objective it belongs to.
/// </summary>
public class ButtonId : MonoBehaviour
{
	public int id;
}
