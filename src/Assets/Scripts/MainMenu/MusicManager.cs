/*
 * Holds background tracks and sound effects and gates playback on menu.isMusic. The static MM is
 * set in Start, so callers need Start to have run.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	
	public AudioSource audioSP;
	public AudioSource audioMap0;
	public AudioSource audioMap1;
	public AudioSource audioMap2;
	public AudioSource audioMap3;
	public AudioSource audioMap4;
	
	public AudioSource Build;
	public AudioSource Buy;
	public AudioSource Casting;
	public AudioSource Failure;
	public AudioSource Mobile;
	public AudioSource Options;
	public AudioSource Prompt;
	public AudioSource iTouch;
	public AudioSource Victory;

	
	public static MusicManager MM;
	// Use this for initialization
	void Start () {
		MM = this;
	}

	/// <summary>
	/// Skips a source that is already playing, so repeated calls do not restart it;
	/// PlayNOPlayingAudio restarts it regardless.
	/// </summary>
	public void PlayAudio(AudioSource i)
	{
		if(menu.isMusic && !i.isPlaying)
		{
			i.Play();
		}
	}
	
	public void PlayNOPlayingAudio(AudioSource i)
	{
		if(menu.isMusic)
		{
			i.Play();
		}
	}
	
	/// <summary>
	/// Both stop methods touch only the background tracks, never the effects.
	/// </summary>
	public void UpStopAudio()
	{
		if(!menu.isMusic)
		{
			audioSP.Stop();
			audioMap0.Stop();
			audioMap1.Stop();
			audioMap2.Stop();
			audioMap3.Stop();
			audioMap4.Stop();
		}
	}
	
	public void StopAudio()
	{
		audioSP.Stop();
		audioMap0.Stop();
		audioMap1.Stop();
		audioMap2.Stop();
		audioMap3.Stop();
		audioMap4.Stop();
	}
}
