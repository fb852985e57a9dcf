/*
 * Keeps, for each notification name, a map from observer component to a method name, and calls
 * that method on each observer when Process is called with that name. Maps are created per name on
 * the first AddObserver. Processing messages live observers and then removes destroyed ones from
 * the map.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MethodNotificationClass : MonoBehaviour {
	private Hashtable notifications = new Hashtable ();
	
	public void AddObserver(Component observer, string name, string methodName){		
		if (name == null || name == String.Empty || methodName == null || methodName == String.Empty) {
			Debug.Log ("Null name or method name specified for notification in AddObserver.");
			return;
		}

		if (!notifications.ContainsKey(name)) {

			notifications [name] = new Dictionary<Component, string>();
		}
		
		Dictionary<Component, string> notifyList = (Dictionary<Component, string>)notifications[name];
		
		// An observer registered twice under one name keeps its first method name.
		if (!notifyList.ContainsKey(observer)) {
			notifyList.Add(observer, methodName);
		}
	}
	
	public void RemoveObserver(Component observer, string name){
		Dictionary<Component, string> notifyList = (Dictionary<Component, string>)notifications[name];		
		if (notifyList != null) {
			if (notifyList.ContainsKey(observer)) {
				notifyList.Remove(observer);
			}
			// Removing the last observer also removes the name, so the Hashtable holds no empty
			// map from this path.
			if (notifyList.Count == 0) {
				notifications.Remove(name);
			}
		}		
	}	
	
	public void Process(string key){
		if (notifications.Contains(key)) {
			Dictionary<Component, string> removeList = new Dictionary<Component, string> ();			
			Dictionary<Component, string> notifyList = (Dictionary<Component, string>)notifications [key];
			
			foreach (KeyValuePair<Component, string> entry in notifyList) {
				// Destroyed components evaluate false under Unity's Object comparison and are set
				// aside for removal.
				if (!entry.Key) {
					removeList.Add (entry.Key, entry.Value);
					continue;
				}
				
				// SendMessage calls the named method on every MonoBehaviour of the observer's
				// GameObject; DontRequireReceiver means no error is logged when none has it.
				entry.Key.SendMessage (entry.Value, SendMessageOptions.DontRequireReceiver);					
			}
			
			// Done after enumeration, since removing inside the first loop would invalidate it.
			foreach (KeyValuePair<Component, string> entry in removeList) {
				notifyList.Remove (entry.Key);					
			}
		}
	}
}
