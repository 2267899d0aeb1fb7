/*
 * Single persistent music player: the first instance survives scene loads, and later copies
 * destroy themselves. The Play methods swap the clip and set regVolume, which is the volume Update
 * restores after a pause. Update lowers the volume by (1 - pauseVolume) while ScoreTracker.pause
 * holds and drives the delayed boss fade-in.
 */
using UnityEngine;

public class MusicHandler : MonoBehaviour
{
	public static MusicHandler instance;
	
	public AudioClip titleSong;
	public AudioClip loopSong;
	public AudioClip bossIntroSong;
	public AudioClip bossSong;
	public AudioClip creditsSong;
	public AudioClip gameOverSong;
	public AudioClip victorySong;
	public float pauseVolume = .6f;
	private float regVolume = 1.0f;
	private float bossTimer = 0;
	private float bossdelay = 8f;
	private float bossfadeinTime = 4f;
	private bool fadein = false;

	private bool play = true;

	// Use this for initialization
	void Start ()
	{
		//Destroy self if an instance already exists
		if (instance != null && instance != this){
			Destroy (this.gameObject);
			return;
		}
		
		//Set self as the new instance
		instance = this;
		DontDestroyOnLoad (this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (ScoreTracker.pause && play)
		{
			// With regVolume 1 and pauseVolume 0.6 this gives 0.6, but after PlayGameOverMusic a
			// volume of 0.6 drops to 0.2. The play flag makes each change apply once per pause.
			audio.volume = (regVolume - (1.0f - pauseVolume));
			play = false;
		}
		else if (!play && !ScoreTracker.pause)
		{
			play = true;
			audio.volume = regVolume;
		}
		// Boss sequence: after bossdelay (8 s) of silence the clip starts. The volume then rises
		// by regVolume/bossfadeinTime per second over 4 s and is pinned to 1 at the end.
		if (bossTimer > 0){
			bossTimer -= Time.deltaTime;
			if (fadein){
				audio.volume += regVolume*Time.deltaTime/bossfadeinTime;
			}
			if (bossTimer <= 0){
				if (!fadein){
					//Fade in
					fadein = true;
					audio.Play();
					bossTimer = bossfadeinTime;
				}
				else{
					audio.volume = 1;
					fadein = false;
					bossTimer = 0;
				}
			}
		}
	}

	public void PlayTitleMusic()
	{
		this.regVolume = 1;
		audio.volume = regVolume;
		audio.loop = true;
		audio.clip = titleSong;
		audio.Play ();
	}

	public void PlayGameMusic()
	{
		this.regVolume = 1;
		audio.volume = regVolume;
		audio.loop = true;
		audio.clip = loopSong;
		audio.Play ();
	}

	public void PlayGameOverMusic()
	{
		this.regVolume = .6f;
		audio.volume = regVolume;
		audio.loop = true;
		audio.clip = gameOverSong;
		audio.Play ();
	}

	public void PlayVictoryMusic()
	{
		this.regVolume = 1;
		audio.volume = regVolume;
		audio.loop = false;
		audio.clip = victorySong;
		audio.Play ();
	}

	public void PlayCreditsMusic()
	{
		this.regVolume = 1;
		audio.volume = regVolume;
		audio.loop = true;
		audio.clip = creditsSong;
		audio.Play ();
	}

	/// <summary>
	/// Starts nothing itself; it mutes the source and arms bossTimer so that Update plays the clip
	/// later.
	/// </summary>
	public void PlayBossMusic()
	{
		this.regVolume = 1;
		audio.volume = 0;
		audio.loop = true;
		audio.clip = bossSong;
		bossTimer = bossdelay;
	}
}
