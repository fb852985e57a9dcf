/*
 * Loads the stored volumes and player name into the controls on Start. Each save method writes its
 * control back to PlayerPrefs, and the volume saves also post UpdateVolumeLevel so observers can
 * apply the new level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
	[SerializeField]
	private InputField inputFieldName;

	[SerializeField]
	private Slider sfxSlider;

	[SerializeField]
	private Slider musicSlider;

	private void Start()
	{
		this.sfxSlider.value = PlayerPrefs.GetFloat("SFX_volume");
		this.musicSlider.value = PlayerPrefs.GetFloat("Music_volume");
		this.inputFieldName.GetComponentInChildren<Text>().text = PlayerName.GetPlayerName();
	}

	public void SaveUserName()
	{
		// Input that is empty or only spaces stores "You", the same default that GetPlayerName
		// falls back to.
		if (this.inputFieldName.text == string.Empty || this.inputFieldName.text.Replace(" ", string.Empty) == string.Empty)
		{
			PlayerName.SetPlayerName("You");
		}
		else
		{
			PlayerName.SetPlayerName(this.inputFieldName.text);
		}
	}

	public void SaveSfxVolume()
	{
		PlayerPrefs.SetFloat("SFX_volume", this.sfxSlider.value);
		NotificationCenter.DefaultCenter().PostNotification("UpdateVolumeLevel");
	}

	public void SaveMusicVolume()
	{
		PlayerPrefs.SetFloat("Music_volume", this.musicSlider.value);
		NotificationCenter.DefaultCenter().PostNotification("UpdateVolumeLevel");
	}
}
