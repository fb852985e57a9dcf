/// <summary>
/// Names three pop-up screens with default enum values.
/// </summary>
public enum PopUpScreen
{
	RemoveAds,
	MoreHints,
	MoreEnergy
}
