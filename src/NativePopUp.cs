/*
 * Shows a two-button confirmation dialog: DialogManager on Android, a native alert through
 * imported functions on iOS, and a log line elsewhere. onSuccess runs once when the user confirms
 * and is then cleared.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.Events;

public class NativePopUp : MonoBehaviour
{
    public UnityAction onSuccess;

    #region IOS

    [DllImport("__Internal")]
    private static extern void ShowAlert(string title, string message, string btn1, string btn2);

    [DllImport("__Internal")]
    private static extern void SetupCallback(string gameObject, string callback);

    #endregion


    public void Show(string title, string message, string btn1, string btn2)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            DialogManager.Instance.SetLabel(btn1, btn2, "");
			DialogManager.Instance.ShowSelectDialog(title, message, delegate(bool result) {
				if (result)
				{
					if (onSuccess != null)
					{
						onSuccess();
						onSuccess = null;
					}
				}
			});
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The iOS side reports the tapped button by calling AlertViewClicked on the object
            // with this name, so this is set before the alert appears.
            SetupCallback(this.name, "AlertViewClicked");
            ShowAlert(title, message, btn1, btn2);
        }
        else
        {
            Debug.Log(string.Format("[POP UP] | {0} | {1} || {2} | {3}", title, message, btn1, btn2));
        }
    }

    private void AlertViewClicked(string msg)
    {
        // The button index arrives as text; only "1" counts as confirming.
        if (int.Parse(msg) == 1)
        {
            if (onSuccess != null)
            {
                onSuccess();
            }
                        
            onSuccess = null;
        }
    }
}
