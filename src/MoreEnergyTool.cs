/*
 * Grants a completed pop-up's credit as energy after the base marks it used.
 */
using UnityEngine;

public class MoreEnergyTool : PopUpToolBase
{
	protected override void Process(PopUp popup)
	{
		base.Process(popup);

		Energy.instance.AddEnergy(popup.credit);
	}
}
