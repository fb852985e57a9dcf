/*
 * Grants a completed pop-up's credit as hints and keeps its own has-pop-ups flag, static and so
 * shared by all instances of this tool.
 */
using UnityEngine;

public class MoreHintsTool : PopUpToolBase
{
	private static bool hasPopUpsHints = true;


	protected override void Process(PopUp popup)
	{
		base.Process(popup);

		Hints.AddHints(popup.credit);
	}

    public override void SetHasPopUps(bool value)
    {
        hasPopUpsHints = value;
    }

    public override bool GetHasPopUps()
    {
        return hasPopUpsHints;
    }
}
