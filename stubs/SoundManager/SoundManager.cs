// Small replacement for the Sound Manager plug-in: it keeps what plays (the effects by name, the
// connection, the background music source) and honours the mute flags; no sound is made.
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	static SoundManager instance;

	public bool mutedMusic;
	public bool mutedSFX;
	public readonly List<string> playingSFX = new List<string>();
	public string currentConnection;
	public AudioSource currentBGM;
	public bool paused;

	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("SoundManager").AddComponent<SoundManager>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	public static void PlayCappedSFX(string clipName) { PlayCappedSFX(clipName, clipName); }

	public static void PlayCappedSFX(string clipName, string cappedID)
	{
		if (!Instance.mutedSFX) Instance.playingSFX.Add(clipName);
	}

	/// <summary>
	/// The volume and pitch are dropped here, and so is the location in the next overload, whereas
	/// the plug-in plays the clip with them.
	/// </summary>
	public static void PlayCappedSFX(string clipName, string cappedID, float volume, float pitch)
	{
		PlayCappedSFX(clipName, cappedID);
	}

	public static void PlayCappedSFX(string clipName, string cappedID, float volume, float pitch, Vector3 location)
	{
		PlayCappedSFX(clipName, cappedID);
	}

	public static void StopSFX() { Instance.playingSFX.Clear(); }

	public static void PlayConnection(string connectionName) { PlayConnection(connectionName, true, 0); }

	public static void PlayConnection(string connectionName, bool forceRestart) { PlayConnection(connectionName, forceRestart, 0); }

	public static void PlayConnection(string connectionName, bool forceRestart, int startIndex)
	{
		Instance.currentConnection = connectionName;
		Instance.paused = false;
	}

	public static void StartBGM(AudioSource source, bool loop, float volume, float pitch)
	{
		Instance.currentBGM = source;
		source.volume = volume;
		if (!Instance.mutedMusic) source.Play();
	}

	public static void PauseBGM(AudioSource source) { source.Stop(); }

	public static void UnPauseBGM(AudioSource source, float volume, float pitch)
	{
		source.volume = volume;
		if (!Instance.mutedMusic) source.Play();
	}

	public static void Stop() { Instance.paused = true; }

	public static void UnPause() { Instance.paused = false; }

	public static void StopMusicImmediately()
	{
		Instance.currentConnection = null;
		if (Instance.currentBGM != null) Instance.currentBGM.Stop();
	}
}
