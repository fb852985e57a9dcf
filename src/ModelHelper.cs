/// <summary>
/// Static holder for the shared Model that PassCard reads and changes.
/// </summary>
public static class ModelHelper
{
	public static Model model;
}
