/*
 * Plays sound effects through a static instance; each Sounds value indexes soundClips, so clips
 * must be ordered Move, Shuffle, Flip.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour
{
	public static SFXManager instance;

	public enum Sounds {Move, Shuffle, Flip}
	[SerializeField] private AudioClip[] soundClips;

	private AudioSource asrc;

	void Awake ()
	{
		instance = this;
		asrc = GetComponent<AudioSource> ();
	}

	public void PlaySfx (Sounds sound)
	{
		asrc.clip = soundClips [(int)sound];
		asrc.Play();
	}
}
