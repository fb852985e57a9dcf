/*
 * Keeps this AudioSource's volume matched to the stored SFX or music volume, read at start and on
 * each "UpdateVolumeLevel" notification; isSFX wins if both flags are set.
 */
using UnityEngine;

public class AudioSourceSettings : MonoBehaviour {

	[SerializeField]private bool isSFX;
	[SerializeField]private bool isMusic;

	private AudioSource asrc;

	void Start () 
	{
		NotificationCenter.DefaultCenter ().AddObserver (this, "UpdateVolumeLevel");
		asrc = GetComponent<AudioSource> ();
		UpdateVolumeLevel();
	}

	void UpdateVolumeLevel()
	{
		if (isSFX)
		{
			asrc.volume = PlayerPrefs.GetFloat ("SFX_volume");
		}
		else if (isMusic)
		{
			asrc.volume = PlayerPrefs.GetFloat ("Music_volume");
		}
	}
}
