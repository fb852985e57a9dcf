/*
 * On first run, when the flag key is missing and reads 0, sets the flag and both stored volumes to
 * 0.5.
 */
using UnityEngine;

public class FirstRunSettings : MonoBehaviour {

	void Awake () 
	{
		if (PlayerPrefs.GetInt ("ShouldapplySettings") == 0)
		{
			PlayerPrefs.SetInt ("ShouldapplySettings", 1);
			PlayerPrefs.SetFloat ("SFX_volume", 0.5f);
			PlayerPrefs.SetFloat ("Music_volume", 0.5f);
		}
	}
}
