/*
 * Opens one fixed store page through either an instance call or a static call.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour
{
	private static string url = "https://play.google.com/store/apps/developer?id=Example%20Studio&hl=ru";

	public void OpenMoreGames()
	{
		Application.OpenURL(url);
	}

	public static void Show()
	{
		Application.OpenURL(url);
	}
}
