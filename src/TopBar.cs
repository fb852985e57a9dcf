using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bar at the top of a scene; TopBarGame, TopBarOptions and TopBarRules wire its two buttons.
/// </summary>
public class TopBar : MonoBehaviour
{
	public Button leftButton;

	public Button rightButton;
}
