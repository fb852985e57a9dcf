/*
 * Keeps, for each notification name, a map from observer component to a UnityEvent, and invokes
 * those events when Process is called with that name. Registration builds the per-name map on
 * demand. Processing fires the event of every observer still alive, then prunes destroyed
 * observers from the map.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class EventNotificationClass : MonoBehaviour {
	private Hashtable notifications = new Hashtable ();
	
	public void AddObserver(Component observer, string name, UnityEvent eventName){		
		if (name == null || name == String.Empty || eventName == null) {
			Debug.Log ("Null name or event specified for notification in AddObserver.");
			return;
		}

		if (!notifications.ContainsKey(name)) {

			notifications [name] = new Dictionary<Component, UnityEvent>();
		}
		
		Dictionary<Component, UnityEvent> notifyList = (Dictionary<Component, UnityEvent>)notifications[name];
		
		// Only one event per observer and name; re-adding with a different event leaves the
		// original in place.
		if (!notifyList.ContainsKey(observer)) {
			notifyList.Add(observer, eventName);
		}
	}
	
	public void RemoveObserver(Component observer, string name){
		Dictionary<Component, UnityEvent> notifyList = (Dictionary<Component, UnityEvent>)notifications[name];		
		if (notifyList != null) {
			if (notifyList.ContainsKey(observer)) {
				notifyList.Remove(observer);
			}
			// An emptied map is removed along with its name key.
			if (notifyList.Count == 0) {
				notifications.Remove(name);
			}
		}		
	}	
	
	public void Process(string key){
		if (notifications.Contains(key)) {
			Dictionary<Component, UnityEvent> removeList = new Dictionary<Component, UnityEvent> ();			
			Dictionary<Component, UnityEvent> notifyList = (Dictionary<Component, UnityEvent>)notifications [key];
			
			foreach (KeyValuePair<Component, UnityEvent> entry in notifyList) {
				// A destroyed component compares false here even though the reference is not null,
				// so its entry is queued for pruning rather than invoked.
				if (!entry.Key) {
					removeList.Add (entry.Key, entry.Value);
					continue;
				}
				
				entry.Value.Invoke ();
			}
			
			// Pruning is deferred to a separate pass since the first loop is still enumerating
			// notifyList.
			foreach (KeyValuePair<Component, UnityEvent> entry in removeList) {
				notifyList.Remove (entry.Key);					
			}
		}
	}
}
