/*
 * Persistent audio player that plays each sound on a temporary AudioSource added to its own
 * object. Clips are looked up as scaleClipsArray[interval].notesClipsArray[note]. PlayNotes plays
 * a note sequence through a coroutine with an optional gap between notes. StopAll removes every
 * source, which also ends any sequence still running.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour
{
	private static AudioManager _instance;
	
	public static AudioManager Instance
	{
		get
		{
			// Uses an existing manager, or creates a new object named AudioManager when none is
			// found.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof (AudioManager)) as AudioManager;
				if (_instance == null)
				{
					GameObject audioManager = new GameObject();
					audioManager.name = "AudioManager";
					
					_instance = audioManager.AddComponent(typeof (AudioManager)) as AudioManager;
				}
			}
			return _instance;
		}
	}
	
	[System.Serializable]
	public class Scale
	{
		public AudioClip[] notesClipsArray;
	}
	
	public Scale[] scaleClipsArray;
	
	void Awake()
	{
		// Awake takes over the instance and keeps the object across scene loads.
		_instance = this;
		DontDestroyOnLoad (gameObject);
	}
	
	public AudioSource[] PlayNotes(IntervalNote[] notes, float delayBetwNotes )
	{
		// Sources are made up front and returned to the caller; destroying one ends the sequence
		// at that note.
		AudioSource[] sources = new AudioSource[notes.Length];
		for (int i = 0; i < notes.Length; i++)
		{
			sources[i] = gameObject.AddComponent<AudioSource>();
			sources[i].volume = 1.0f;
			sources[i].pitch = 1.0f;
		}
		StartCoroutine (PlayNotesCoroutine(sources, notes, delayBetwNotes));
		
		return sources;
	}
	
	public AudioSource[] PlayNotes(IntervalNote[] notes, float volume, float delayBetwNotes )
	{
		AudioSource[] sources = new AudioSource[notes.Length];
		for (int i = 0; i < notes.Length; i++)
		{
			sources[i] = gameObject.AddComponent<AudioSource>();
			sources[i].volume = volume;
			sources[i].pitch = 1.0f;
		}
		StartCoroutine (PlayNotesCoroutine(sources, notes, delayBetwNotes));
		
		return sources;
	}
	
	public IEnumerator PlayNotesCoroutine(AudioSource[] sources, IntervalNote[] notes, float delayBetwNotes )
	{
		for(int i=0; i<notes.Length; i++)
		{
			if (sources[i] == null)
				yield break;
			
			// A note whose interval has no scaleClipsArray entry is not played.
			if (notes[i].interval < scaleClipsArray.Length)
			{
				sources[i].clip = scaleClipsArray[notes[i].interval].notesClipsArray[notes[i].note];
				sources[i].Play();
			}
			// A source with no clip to play is destroyed at once.
			if (sources[i] && sources[i].clip)
				Destroy(sources[i], sources[i].clip.length);
			else
				Destroy(sources[i]);
			
			// A zero delay starts every note in one frame as a chord. With four notes and 0.5,
			// they start at 0, 0.5, 1.0 and 1.5 s; the first starts at once because the coroutine
			// runs to its first yield inside StartCoroutine.
			if (delayBetwNotes > 0)
				yield return new WaitForSeconds(delayBetwNotes);
		}
	}
	
	public AudioSource PlayNote (int scaleLevel, int noteLevel)
	{
		return Play(scaleClipsArray[scaleLevel].notesClipsArray[noteLevel]);
	}
	
	public void PlayNote (int scaleLevel, int noteLevel, float delay)
	{
		StartCoroutine (PlayDelayCoroutine(scaleClipsArray[scaleLevel].notesClipsArray[noteLevel], delay));
	}
	
	public IEnumerator PlayDelayCoroutine(AudioClip clip, float delay)
	{
		yield return new WaitForSeconds (delay);
		Play (clip);
	}
	
	public AudioSource Play(AudioClip clip, float volume, float pitch, bool loop)
	{
		AudioSource source = gameObject.AddComponent<AudioSource> ();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play ();
		source.loop = loop;
		// Looping sources stay until StopAll; the others are removed when their clip ends.
		if (!loop)
			Destroy(source, clip.length);
		
		return source;
	}
	
	public AudioSource Play(AudioClip clip)
	{
		return Play (clip, 1.0f, 1.0f, false);
	}
	
	public void StopAll ()
	{
		// Destroy takes effect at the end of the frame.
		AudioSource[] sources = this.GetComponentsInChildren<AudioSource> ();
		for (int i=0; i<sources.Length; i++)
		{
			if (sources[i])
				Destroy(sources[i]);
		}
	}
}
