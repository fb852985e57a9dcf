/*
 * Routes named notifications to observers registered in four ways. DefaultCenter lazily creates
 * one persistent instance. Observers registered by name alone sit in this instance's own table
 * and, on a post, get a SendMessage to a method named after the notification. Those registered
 * with a method name, UnityEvent or UnityAction are handed to three static helper tables. Every
 * PostNotification overload funnels into the Notification overload, which serves the name-only
 * observers first and then the action, event and method helpers in that order.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class NotificationCenter : MonoBehaviour {
	private static NotificationCenter defaultCenter;
	/// <summary>
	/// Static, so the helper tables are shared by every NotificationCenter instance, unlike the
	/// per-instance table below.
	/// </summary>
	private static ActionNotificationClass _anc = new ActionNotificationClass ();
	private static EventNotificationClass _enc = new EventNotificationClass ();
	private static MethodNotificationClass _mnc = new MethodNotificationClass ();
	
	public static NotificationCenter DefaultCenter() {
		// Also true when the previous center was destroyed, in which case a new GameObject and
		// component replace it.
		if(!defaultCenter){
			GameObject defaultCenterObj = new GameObject("Default Notification Center");
			defaultCenter = defaultCenterObj.AddComponent<NotificationCenter>();
			// Keeps the center alive across scene loads, so registrations survive a scene change.
			DontDestroyOnLoad(defaultCenter);
		}
		return defaultCenter;
	}
	
	/// <summary>
	/// Maps a notification name to the list of components registered by name only; it belongs to
	/// this instance.
	/// </summary>
	private Hashtable notifications = new Hashtable ();
	
	public void AddObserver(Component observer, string name, string methodName){
		_mnc.AddObserver (observer, name, methodName);
	}

	public void AddObserver(Component observer, string name, UnityEvent eventName){
		_enc.AddObserver (observer, name, eventName);
	}

	public void AddObserver(Component observer, string name, UnityAction actionName){
		_anc.AddObserver (observer, name, actionName);
	}
	
	public void AddObserver(Component observer, string name){		
		if (name == null || name == String.Empty) {
			Debug.Log ("Null name specified for notification in AddObserver.");
			return;
		}

		if (!notifications.ContainsKey(name)) {

			notifications [name] = new List<Component>();
		}
		
		List<Component> notifyList = (List<Component>)notifications[name];
		
		// List.Contains keeps each observer at most once per name.
		if (!notifyList.Contains(observer)) {
			notifyList.Add(observer);
		}
	}
	
	public void RemoveObserver(Component observer, string name){
		List<Component> notifyList = (List<Component>)notifications[name];		
		if (notifyList != null) {
			if (notifyList.Contains(observer)) {
				notifyList.Remove(observer);
			}
			if (notifyList.Count == 0) {
				notifications.Remove(name);
			}
		}		
	}	
	
	public void PostNotification( string aName ) {
	  // Sender and data are both null in the resulting Notification.
	  PostNotification( null, aName, null );         
	}
	
	public void PostNotification( Component aSender, string aName ) {
	  PostNotification( aSender, aName, null );         
	}
	
	public void PostNotification( Component aSender, string aName, object aData ) {
	  PostNotification( new Notification( aSender, aName, aData ) );
	}
	
	public void PostNotification( Notification aNotification ) {
		Debug.Log ("[Post Notification] " + aNotification.name + " " + aNotification.data);
		if( aNotification.name == null || aNotification.name == String.Empty ) {
			Debug.Log("Null name sent to PostNotification.");
			return;
		}
		
		// The Hashtable indexer yields null for an unregistered name, which selects the else
		// branch below.
		List<Component> notifyList = (List<Component>)notifications[aNotification.name];
		if (notifyList != null) {
			// Iterates a copy so receivers that add or remove observers during SendMessage do not
			// break the loop; destroyed observers are then dropped from the stored list.
			List<Component> storedList = notifyList;
			notifyList = new List<Component>(notifyList);		
			List<Component> removeList = new List<Component> ();			
			foreach (Component observer in notifyList) {
				// A destroyed component compares false and is dropped from the stored list
				// afterwards.
				if (!observer) {
					removeList.Add (observer);
					continue;
				}
				
				// The method called has exactly the notification's name, for example a post of
				// "ShowInterstitial" calls ShowInterstitial(Notification) on the observer's
				// GameObject.
				observer.SendMessage (aNotification.name, aNotification, SendMessageOptions.DontRequireReceiver);					
			}
			
			foreach (Component observer in removeList) {
				storedList.Remove (observer);				
			}			
		}else {
			Debug.Log ("Notify list not found in PostNotification:" + aNotification.name);
		}
		
		// The helpers run whether or not name-only observers were found, so a post with only
		// action, event or method observers still reaches them.
		_anc.Process (aNotification.name);
		_enc.Process (aNotification.name);
		_mnc.Process (aNotification.name);
	}
}
