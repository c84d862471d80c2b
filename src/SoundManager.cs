/*
 * Keeps one persistent audio object that owns a set of child AudioSources: a one-shot source and a
 * fadeable one-shot source for effects, two background sources that take turns for cross-fades,
 * intro, loop and outro sources for three-part music, and a pool of looping effect sources. Awake
 * sets up the singleton and the fixed sources, and Start adds the loop pool at the stored effects
 * volume. Initialize must run before any play call that takes a name, since it fills the clip
 * dictionary those calls read. Callers of looping effects keep the returned pool index and pass it
 * back by ref to stop them. Volume previews go through the Tmp setters and reach storage only
 * through SaveNewVolumes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ValleRia.Notifications;
using ValleRia.PersistentStorage;

public class SoundManager : MonoBehaviour
{	
	// Player prefs data key
	private const string kSoundVolume = "sound_volume";
	private const string kMusicVolume = "music_volume";

	/// <summary>
	/// Size of the loop pool built in Setup; PlaySoundLoop returns -1 once every one of these
	/// sources is busy.
	/// </summary>
	private const int kNumLoopSounds = 10;


	/// <summary>
	/// Fallback volumes used by GetMasterSFXvol and GetMasterBGvol when nothing is stored under
	/// their keys yet.
	/// </summary>
	private const float INITIAL_SOUND_VOL = 0.92f;
	private const float INITIAL_MUSIC_VOL = 0.82f;


	private AudioSource playOnce;
	/// <summary>
	/// Kept apart from playOnce so that FadeOutSound can fade these effects without touching other
	/// one-shots.
	/// </summary>
	private AudioSource playOnceToFade;

	private AudioSource audioBGSLast;
	/// <summary>
	/// Points at whichever of audioBGAux1 and audioBGAux2 carries the current music; each music
	/// change flips it to the other source, so the old one can fade out while the new one fades in.
	/// </summary>
	private AudioSource audioBGLast;
	private AudioSource audioBGAux1;
	private AudioSource audioBGAux2;

	private AudioSource introSource;
	private AudioSource loopSource;
	private AudioSource outroSource;

	private List<AudioSource> loopSounds = new List<AudioSource>(kNumLoopSounds);
	/// <summary>
	/// Parallel to loopSounds by position: it is filled by PauseLoops or StopLoops and read by
	/// ResumeLoops at the same index.
	/// </summary>
	private List<bool> loopWasPlaying = new List<bool>(kNumLoopSounds);
	/// <summary>
	/// Maps a pool index to its source. PlaySoundLoop sets the entry when it claims a free slot,
	/// and StopSoundLoop nulls it; keys always equal the position in loopSounds.
	/// </summary>
	private Dictionary<int, AudioSource> indexToSource = new Dictionary<int,AudioSource>();
	private static SoundManager _instance;

	public static SoundManager instance => _instance; // singleton

	private Dictionary<string, AudioClip> m_sounds;
	private Dictionary<string, AudioClip> m_wsaSounds;
	private Dictionary<string, AudioClip> m_gameThemes;

	public Dictionary<string, AudioClip> GameThemes => m_gameThemes;

	private IntroLoopMusic m_introLoop;

	/// <summary>
	/// Snapshot written by SaveCustomThemeState and read back by ResumeCustomThemeState.
	/// </summary>
	private AudioClip customThemeStateClip;
	private bool customThemeStatePlaying;
	private float customThemeStateTime;
	/// <summary>
	/// customThemeLooped is true when the current music was started through SetNewBgMusicIntroLoop
	/// and false after SetNewBgMusic; previousThemeLooped is its saved copy.
	/// </summary>
	private bool customThemeLooped, previousThemeLooped;

	private bool isPlayingBG = false;
	/// <summary>
	/// Playback position captured by PauseBGmusic and reapplied by ResumeBGmusic; StopBGmusic
	/// resets it to 0.
	/// </summary>
	private float lastPauseTime = 0;

	/// <summary>
	/// Working volumes: the getters reload them from storage, the Tmp setters overwrite them, and
	/// SaveNewVolumes writes them back.
	/// </summary>
	private float sfxVolTmp, bgVolTmp;

	void Awake()
	{
		Create();
	}

	private void Create()
	{
		// Only the first instance builds the sources and survives scene loads; a later instance
		// leaves its source fields null, and Setup skips it.
		if (_instance == null)
		{ 
			_instance = this; 
			
			DontDestroyOnLoad(gameObject);

			playOnce = new GameObject("AudioPlayOnce").AddComponent<AudioSource>();
			playOnce.transform.parent = transform;

			playOnceToFade = new GameObject("AudioPlayOnceToFade").AddComponent<AudioSource>();
			playOnceToFade.transform.parent = transform;

			audioBGAux1 = new GameObject("AudioBGAux1").AddComponent<AudioSource>();
			audioBGAux1.loop = true;
			audioBGAux1.transform.parent = transform;
			// Background sources start silent because every music change fades them up from 0 to
			// the music volume.
			audioBGAux1.volume = 0f;
			audioBGAux1.playOnAwake = false;

			audioBGAux2 = new GameObject("AudioBGAux2").AddComponent<AudioSource>();
			audioBGAux2.loop = true;
			audioBGAux2.transform.parent = transform;
			audioBGAux2.volume = 0f;
			audioBGAux2.playOnAwake = false;

			audioBGSLast = new GameObject("AudioBGSLast").AddComponent<AudioSource>();
			audioBGSLast.loop = false;
			audioBGSLast.volume = 1f;
			audioBGSLast.transform.parent = transform;

			introSource = new GameObject("AudioIntro").AddComponent<AudioSource>();
			introSource.loop = false;
			introSource.volume = 1f;
			introSource.transform.parent = transform;

			loopSource = new GameObject("AudioLoop").AddComponent<AudioSource>();
			loopSource.loop = true;
			loopSource.volume = 1f;
			loopSource.transform.parent = transform;

			outroSource = new GameObject("AudioOutro").AddComponent<AudioSource>();
			outroSource.loop = true;
			outroSource.volume = 1f;
			outroSource.transform.parent = transform;

			// Starting on Aux2 means the first SetNewBgMusic switches to Aux1.
			audioBGLast = audioBGAux2;
			m_introLoop = new IntroLoopMusic ();
		}
	}

	void Start()
	{
		Setup();
	}

	private void Setup()
	{
		// Skipped on duplicate instances, whose playOnce fields were never created.
		if (_instance == this)
		{
			float masterSFXVol = GetMasterSFXvol();

			for(int i=0; i < kNumLoopSounds; i++)
			{
				this.loopSounds.Add(new GameObject("AudioLoop"+i).AddComponent<AudioSource>());
				loopSounds[i].loop = true;
				loopSounds[i].volume = masterSFXVol;
				loopSounds[i].transform.parent = transform;
			}

			playOnce.volume = masterSFXVol;
			playOnceToFade.volume = masterSFXVol;
		}
	}

	public void Initialize()
	{		
		PreloadSounds();
	}

	public void PlayIntroLoop(AudioClip _audioClip, float _loopTime)
	{
		// This has been done cause with the change of platform we may lose track of the intro changes
		if (audioBGLast.clip == _audioClip)
			return;

		// Every background source is stopped at once, with no fade, before the intro-loop helper
		// takes over audioBGLast.
		audioBGAux1.Stop ();
		audioBGAux2.Stop ();
		audioBGLast.Stop ();
		audioBGSLast.Stop ();

		isPlayingBG = true;

		m_introLoop.ChangeTrack (audioBGLast, _audioClip, _loopTime, false);
	}

	public void PlayIntroLoopOutro(AudioClip _introAudioClip, AudioClip _loopAudioClip, AudioClip _outroAudioClip, float _loopTime)
	{
		this.introSource.volume = GetMasterSFXvol();

		this.loopSource.volume = GetMasterSFXvol();

		this.outroSource.volume = GetMasterSFXvol();

		this.introSource.clip = _introAudioClip;
		this.loopSource.clip = _loopAudioClip;
		this.outroSource.clip = _outroAudioClip;

		this.introSource.loop = false;
		this.loopSource.loop = true;

		// Both parts are scheduled on the DSP clock, so the loop starts exactly _loopTime seconds
		// after the intro; for example, a 4.5 s intro gives a loop start of dspTime + 4.5,
		// independent of frame timing.
		double time = AudioSettings.dspTime;
		introSource.PlayScheduled(time);
		loopSource.PlayScheduled(time + _loopTime);
	}

	public void PlayOutro()
	{
		this.introSource.Stop();
		this.loopSource.Stop();

		// Intro and loop are cut at once, and the outro, which was created looping, is forced to
		// play a single time.
		this.outroSource.loop = false;
		this.outroSource.Play();
	}
	
	public void SetNewBgMusic(AudioClip audio, bool rewind, float crossFadeDur)
	{
		if (m_introLoop != null) {
			m_introLoop.Destroy ();
		}

		// Restarts only when the clip differs or rewind is set. The same clip with rewind false
		// resumes it if it was paused and otherwise does nothing.
		if (audio != audioBGLast.clip || rewind)
		{
			// Pending animations on both sources are cancelled and finished first, so a half-done
			// fade cannot later change the volume that the new fade sets.
			Anims.CancelAndFinish(audioBGAux1.gameObject);
			Anims.CancelAndFinish(audioBGAux2.gameObject);

			if (isPlayingBG) 
			{
				if (crossFadeDur > 0)
				{
 					// The outgoing source fades over crossFadeDur; with a duration of 0 or less it
 					// is stopped at once.
 					Anims.Perform(new Anims.FadeSoundTo(crossFadeDur, 0f, true), audioBGLast);
				}
				else
				{
					audioBGLast.Stop();
				}
			}

			// Flip to the other background source: Aux1 becomes Aux2, and anything else becomes
			// Aux1.
			audioBGLast = audioBGLast != audioBGAux1 ? audioBGAux1 : audioBGAux2;

			audioBGLast.clip = audio;
			// The new source starts silent, and the fade below raises it to the stored music
			// volume.
			audioBGLast.volume = 0;

			if (rewind)
			{
				audioBGLast.time = 0;
			}
			audioBGLast.Play();

			Anims.Perform(new Anims.FadeSoundTo(crossFadeDur, GetMasterBGvol(), false), audioBGLast);
 			isPlayingBG = true;
		}
		else if (!isPlayingBG)
		{
			ResumeBGmusic();
		}

		// Marks the music as a plain track, so SaveCustomThemeState saves audioBGLast.clip rather
		// than the intro-loop clip.
		customThemeLooped = false;
	}

	public void SetNewBgMusicIntroLoop(AudioClip audio, bool rewind, float crossFadeDur, float _loopTime, bool _resume = false)
	{
		// Restarts when the intro-loop helper has no track, the clip name differs, or rewind is
		// set; because the check compares names, two clip objects with the same name count as the
		// same music.
		if (string.IsNullOrEmpty (m_introLoop.AudioName) || audio.name != audioBGLast.clip.name || rewind)
		{
			Anims.CancelAndFinish(audioBGAux1.gameObject);
			Anims.CancelAndFinish(audioBGAux2.gameObject);
			if (isPlayingBG) 
			{
				if (crossFadeDur > 0)
				{
					Anims.Perform(new Anims.FadeSoundTo(crossFadeDur, 0f, true), audioBGLast);
				}
				else
				{
					audioBGLast.Stop();
				}
			}
				
			audioBGLast = audioBGLast != audioBGAux1 ? audioBGAux1 : audioBGAux2;

			audioBGLast.clip = audio;

			if (rewind)
			{
				audioBGLast.time = 0;
			}

			// Only the last ChangeTrack argument differs: false when resuming and true otherwise;
			// ResumeCustomThemeState passes _resume as true.
			if (_resume)
				m_introLoop.ChangeTrack (audioBGLast, audio, _loopTime, false);
			else
				m_introLoop.ChangeTrack (audioBGLast, audio, _loopTime, true);
			
			Anims.Perform(new Anims.FadeSoundTo(crossFadeDur, GetMasterBGvol(), false), audioBGLast);
			isPlayingBG = true;
		}
		else if (!isPlayingBG)
		{
			ResumeBGmusic();
		}

		// Tells SaveCustomThemeState to take the clip from the intro-loop helper.
		customThemeLooped = true;
	}
	
	/// <summary>
	/// Stops and clears the pool source recorded at _index, then sets the caller's index to -1 so a
	/// repeat call does nothing; unknown or already cleared indices are ignored.
	/// </summary>
	public void StopSound(ref int _index)
	{
		if (indexToSource.ContainsKey (_index) && indexToSource[_index] != null) {

			indexToSource [_index].Stop ();

			indexToSource [_index].clip = null;
			indexToSource [_index] = null;
			_index = -1;
		}
	}
	
	public void PlaySoundOnce(AudioClip audio)
	{
		playOnce.PlayOneShot(audio);
	}

	public void StopSoundOnce()
	{
		playOnce.Stop();
	}
	
	public void PlaySoundOnce(string soundName)
	{
		// Looks up a clip loaded by PreloadSounds; the null check skips names whose resource did
		// not load as an AudioClip.
		AudioClip sound = m_sounds[soundName];
		if(sound != null)
		{
			PlaySoundOnce(sound);
		}
	}
	
	public void PlaySoundOnceToFade(string soundName)
	{
		AudioClip sound = m_sounds[soundName];
		if(sound != null)
		{
			playOnceToFade.PlayOneShot(sound);
		}
	}
	
	/// <summary>
	/// Returns the pool index to keep for StopSoundLoop, or -1 when the clip is null or no source
	/// is free.
	/// </summary>
	public int PlaySoundLoop(string soundName, int _index = -1)
	{
		AudioClip sound = m_sounds[soundName];
		if(sound != null)
		{
			return PlaySoundLoop(sound, _index);
		}
		
		return -1;
	}
	
	public int PlaySoundLoop(AudioClip audio, int _index = -1)
	{
		// Passing the index of a loop that is still playing returns that index unchanged, so
		// repeated calls with it do not start a second copy.
		if (indexToSource.ContainsKey (_index) && indexToSource[_index] != null && indexToSource[_index].isPlaying) {

			// A clip is already playing at that index so return
			return _index;
		}

		AudioSource source = null;
		int nextFreeIndex = -1;
		// Takes the first source that is not playing; for example, if slots 0 and 1 are busy, slot
		// 2 is used and returned.
		for(int i=0; i < loopSounds.Count; i++)
		{
			if(!loopSounds[i].isPlaying)
			{
				source = loopSounds[i];
				indexToSource[i] = source;
				nextFreeIndex = i;
				break;
			}
		}
		if(source != null)
		{
			source.clip = audio;
			source.Play();
		}
		return nextFreeIndex;
	}
	
	public void SaveCustomThemeState()
	{
		// Records whether music was playing, which clip it was and its position, so
		// ResumeCustomThemeState can bring it back after a temporary theme.
		this.customThemeStatePlaying = this.isPlayingBG;
		if (customThemeLooped)
		{
			this.previousThemeLooped = true;
			this.customThemeStateClip = m_introLoop.Clip;
		}
		else
		{
			this.previousThemeLooped = false;
			this.customThemeStateClip = audioBGLast.clip;
		}
		// The position is always read from audioBGLast, for either kind of track.
		this.customThemeStateTime = audioBGLast.time;
	}
	
	public void ResumeCustomThemeState()
	{
		// Intro-loop music is restarted with _resume true and the loop point the helper already
		// holds.
		if (previousThemeLooped)
			SetNewBgMusicIntroLoop (customThemeStateClip, false, 0, m_introLoop.MusicLoopPoint, true);
		else
		{
			// Compared before SetNewBgMusic, because that call assigns the saved clip and would
			// make the two equal.
			bool clipChanged = audioBGLast.clip != this.customThemeStateClip;
			SetNewBgMusic (customThemeStateClip, false, 0f);
			
			// When the clip changed, SetNewBgMusic started it from the beginning; this branch
			// instead restarts the saved clip at the saved position and full music volume.
			if (clipChanged) {
				this.audioBGLast.Stop();
				this.isPlayingBG = false;
				
				if (this.customThemeStatePlaying) {
					Anims.CancelAndFinish (this.audioBGLast);
					this.audioBGLast.clip = this.customThemeStateClip;
					this.audioBGLast.time = this.customThemeStateTime;
					this.audioBGLast.volume = GetMasterBGvol ();
					this.audioBGLast.Play ();
					this.isPlayingBG = true;
				}
			}
		}
	}
	
	public void StopSoundLoop(ref int _index)
	{
		if (indexToSource.ContainsKey (_index) && indexToSource [_index] != null) {

			indexToSource [_index].Stop ();

			indexToSource [_index].clip = null;
			indexToSource [_index] = null;
			_index = -1;
		}
	}
	
	public void FadeOutBgVol(float dur)
	{
		// Any pending fade on the current source is finished first, so this fade to 0 starts from
		// a settled volume; isPlayingBG is cleared at once, before the fade ends.
		Anims.CancelAndFinish(audioBGLast);
		Anims.Perform(new Anims.FadeSoundTo(dur, 0, false), audioBGLast);
		isPlayingBG = false;
	}
	
	public void FadeOutSound(float dur)
	{
		// The old volume is restored after dur seconds, so the next faded effect is heard again at
		// that level.
		float oldVol = playOnceToFade.volume;
		Anims.Perform(new Anims.FadeSoundTo(dur, 0, false), playOnceToFade);
		Anims.PerformAfterDelay(new Anims.Callback(() =>
		{
			playOnceToFade.volume = oldVol;			
		}), this.gameObject, dur);
	}
	
	public void PauseBGmusic()
	{
		if(audioBGLast.clip != null)
		{
			// Only the current source is paused, and its position is saved because ResumeBGmusic
			// seeks back to lastPauseTime.
			lastPauseTime = audioBGLast.time;
			audioBGLast.Pause();
			isPlayingBG = false;
		}
	}
	
	public void StopBGmusic()
	{
		// Both alternating sources are stopped and rewound; audioBGLast still names the last one,
		// so a later ResumeBGmusic plays it from 0.
		Anims.CancelAndFinish(audioBGAux1.gameObject);
		Anims.CancelAndFinish(audioBGAux2.gameObject);
		if(audioBGAux1.clip != null)
		{
			audioBGAux1.Stop();
			audioBGAux1.time = 0;
		}
		if(audioBGAux2.clip != null)
		{
			audioBGAux2.Stop();
			audioBGAux2.time = 0;
		}
		isPlayingBG = false;
		lastPauseTime = 0;
	}
	
	public void ResumeBGmusic()
	{
		if(audioBGLast.clip != null)
		{
			// Playback starts first and is then moved to the saved position.
			audioBGLast.Play();
			audioBGLast.time = lastPauseTime;
			isPlayingBG = true;
		}
	}

	public void PauseLoops()
	{
		// Rebuilt on every pause with one entry per pool source, true wherever a clip is assigned.
		loopWasPlaying.Clear();
		foreach (AudioSource source in loopSounds)
		{
			if(source.clip != null)
			{
				source.Pause();
			}
			loopWasPlaying.Add(source.clip != null);
		}
	}
	public void StopLoops()
	{
		if( loopWasPlaying != null )
			loopWasPlaying.Clear();
		
		if( indexToSource != null )
			indexToSource.Clear ();
		
		foreach (AudioSource source in loopSounds)
		{
			if(source.clip != null)
			{
				source.Stop();
			}
			// Every source loses its clip and indexToSource is emptied, so indices callers still
			// hold no longer match anything; loopWasPlaying is refilled with false, so ResumeLoops
			// then plays nothing.
			source.clip = null;
			
			if( loopWasPlaying != null )
				loopWasPlaying.Add(false);
		}
	}
	public void ResumeLoops()
	{
		for(int i = 0; i < loopSounds.Count; i++)
		{
			// Needs PauseLoops or StopLoops to have run first, so that loopWasPlaying has an entry
			// for each source.
			if(loopSounds[i].clip != null && loopWasPlaying[i] == true)
			{
				loopSounds[i].Play();
			}
		}
	}
	
	public void SetMasterSFXvolTmp(float vol)
	{
		// Applied straight to the effect sources without saving; for example, 1.3 is clamped to 1.
		// SaveNewVolumes stores it later.
		vol = Mathf.Clamp01(vol);
		foreach(AudioSource source in loopSounds)
		{
			source.volume = vol;
		}

		playOnce.volume = vol;
		playOnceToFade.volume = vol;

		sfxVolTmp = vol;
	}
	
	public void SetMasterBGvolTmp(float vol)
	{
		vol = Mathf.Clamp01(vol);

		// Sets both background sources directly, bypassing any fade.
		audioBGAux1.volume = vol;
		audioBGAux2.volume = vol;

		// If music should be playing but its source is stopped and the previous preview volume was
		// 0, playback restarts; for example, when the music slider is raised from 0.
		if(isPlayingBG && !audioBGLast.isPlaying && bgVolTmp == 0)
		{
			audioBGLast.Play();
		}

		bgVolTmp = vol;
	}
	
	public void SaveNewVolumes()
	{
		SetMasterSFXvol(sfxVolTmp);
		SetMasterBGvol(bgVolTmp);
	}	
	
	private void SetMasterSFXvol(float vol)
	{
		ValleRia.Core.SW.Storage.Set(kSoundVolume, vol);
	}
	
	public float GetMasterSFXvol()
	{
		// Reading also resets sfxVolTmp, which discards an unsaved preview.
		sfxVolTmp = ValleRia.Core.SW.Storage.Get(kSoundVolume, INITIAL_SOUND_VOL);
		return sfxVolTmp;
	}
	
	private void SetMasterBGvol(float vol)
	{
		ValleRia.Core.SW.Storage.Set(kMusicVolume, vol);
	}
	
	public float GetMasterBGvol()
	{
		bgVolTmp = ValleRia.Core.SW.Storage.Get(kMusicVolume, INITIAL_MUSIC_VOL);
		return bgVolTmp;
	}

	public void ScheduleSound(AudioClip clip, float after, bool loop)
	{
		StartCoroutine(ScheduledSound(clip, after, loop));
	}

	IEnumerator ScheduledSound(AudioClip clip, float after, bool loop)
	{
		yield return new WaitForSeconds(after);
		// After the delay, a looping clip takes a pool slot whose index is discarded, so only
		// StopLoops can stop it; otherwise the clip plays through playOnce.
		if(loop)
		{
			PlaySoundLoop(clip, -1);
		}
		else
		{
			PlaySoundOnce(clip);
		}
	}

	public bool ShouldPlayWSASound()
	{
		// True only for the ARM and x86 WSA players.
		if( Application.platform == RuntimePlatform.WSAPlayerARM ||
			Application.platform == RuntimePlatform.WSAPlayerX86)
		{
			return true;
		}
		return false;
	}
	
	private void PreloadSounds ()
	{
		// Load Common Clips
		m_sounds = new Dictionary<string, AudioClip> ();

		// Each array entry is a key that is also looked up to get the resource path, and the clip
		// is stored under that same key.
		string[] clipNames = Vars.i.GetStringArray ("sound_collection_common");

		for (int index = 0; index < clipNames.Length; ++index)
		{
			string nameInVars = clipNames [index];
			string filepath = Vars.i.GetString (nameInVars);

			// A path that does not load as an AudioClip stores null, which the play methods skip.
			m_sounds [nameInVars] = Resources.Load (filepath) as AudioClip;
		}

		// Load pet bots clips
		clipNames = Vars.i.GetStringArray ("sound_collection_petbots");

		for (int index = 0; index < clipNames.Length; ++index)
		{
			string nameInVars = clipNames [index];
			string filepath = Vars.i.GetString (nameInVars);

			m_sounds [nameInVars] = Resources.Load (filepath) as AudioClip;
		}
	}
}
