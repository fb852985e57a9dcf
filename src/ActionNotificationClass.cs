/*
 * Keeps, for each notification name, a map from observer component to a UnityAction, and runs
 * those actions when Process is called with that name. AddObserver creates the per-name map on
 * first use. Process invokes the action of each live observer and afterwards drops entries whose
 * component has been destroyed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class ActionNotificationClass : MonoBehaviour {
	private Hashtable notifications = new Hashtable ();
	
	public void AddObserver(Component observer, string name, UnityAction actionName){		
		if (name == null || name == String.Empty || actionName == null) {
			Debug.Log ("Null name or event specified for notification in AddObserver.");
			return;
		}

		if (!notifications.ContainsKey(name)) {

			notifications [name] = new Dictionary<Component, UnityAction>();
		}
		
		Dictionary<Component, UnityAction> notifyList = (Dictionary<Component, UnityAction>)notifications[name];
		
		// A second AddObserver for the same observer and name keeps the first action and ignores
		// the new one.
		if (!notifyList.ContainsKey(observer)) {
			notifyList.Add(observer, actionName);
		}
	}
	
	public void RemoveObserver(Component observer, string name){
		Dictionary<Component, UnityAction> notifyList = (Dictionary<Component, UnityAction>)notifications[name];		
		if (notifyList != null) {
			if (notifyList.ContainsKey(observer)) {
				notifyList.Remove(observer);
			}
			// When the last observer leaves, the name is dropped, so a later AddObserver starts a
			// fresh map.
			if (notifyList.Count == 0) {
				notifications.Remove(name);
			}
		}		
	}	
	
	public void Process(string key){
		if (notifications.Contains(key)) {
			Dictionary<Component, UnityAction> removeList = new Dictionary<Component, UnityAction> ();			
			Dictionary<Component, UnityAction> notifyList = (Dictionary<Component, UnityAction>)notifications [key];
			
			foreach (KeyValuePair<Component, UnityAction> entry in notifyList) {
				// Unity's bool conversion on Object is false once the component is destroyed, so
				// such observers are collected instead of invoked.
				if (!entry.Key) {
					removeList.Add (entry.Key, entry.Value);
					continue;
				}
				
				entry.Value.Invoke ();
			}
			
			// Removal waits until after the loop because changing the dictionary during its
			// foreach would throw InvalidOperationException.
			foreach (KeyValuePair<Component, UnityAction> entry in removeList) {
				notifyList.Remove (entry.Key);					
			}
		}
	}
}
