/*
 * Downloads the pop-up list from baseUrl at start, turns each entry of its "popups" array into a
 * PopUp, and hands the list to all OnPopUpsLoaded subscribers. With an empty baseUrl nothing is
 * fetched and no event fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class PopUpTool : MonoBehaviour
{
	public delegate void PopUpsLoaded(List<PopUp> popups);
	public static PopUpsLoaded OnPopUpsLoaded;

	[SerializeField] private string baseUrl;
	[SerializeField] List<PopUp> popups = new List<PopUp>();

	IEnumerator Start()
	{
		if (!string.IsNullOrEmpty(baseUrl))
		{
			WWW www = new WWW(baseUrl);
			yield return www;

			if (string.IsNullOrEmpty(www.error))
			{
				if (!string.IsNullOrEmpty(www.text))
				{
					var dict = Json.Deserialize(www.text) as IDictionary;
					if (dict.Contains("popups"))
					{
						IList popupslist = dict["popups"] as IList;
						foreach (var popup in popupslist)
						{
							popups.Add(new PopUp(popup as IDictionary));
						}
					}
				}
			}

			// Subscribers are told even after a failed request, receiving whatever the list
			// already holds.
			if (OnPopUpsLoaded != null)
			{
				OnPopUpsLoaded(popups);
			}
		}
	}
}
