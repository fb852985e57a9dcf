using UnityEngine;

/// <summary>
/// What NotificationCenter hands to observers: who posted, the notification's name and its data.
/// </summary>
public class Notification
{
	public Component sender;
	public string name;
	public object data;

	public Notification(Component aSender, string aName, object aData)
	{
		sender = aSender;
		name = aName;
		data = aData;
	}
}
