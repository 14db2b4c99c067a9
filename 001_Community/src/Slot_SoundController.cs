/*
 * Plays and stops child AudioSources by GameObject name. Awake maps every child source and keeps
 * the first one when names repeat, and Play does nothing while m_bSoundOn is false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class Slot_SoundController : MonoBehaviour
{
	public Dictionary<string, AudioSource> m_AudioDic = new Dictionary<string, AudioSource>();

    public static Slot_SoundController Instance = null;
	[NonSerialized]
	public bool m_bSoundOn = true;
	private void Awake()
	{
        Instance = this;
		AudioSource[] list = GetComponentsInChildren<AudioSource>();

		foreach(AudioSource data in list)
		{
			if(!m_AudioDic.ContainsKey(data.name))
			{
				m_AudioDic.Add(data.name, data);
			}
		}
		
		BriredorDebug.Log("aaaaaaaaaam_AudioDic >> " + m_AudioDic.Count);
	}

	/// <summary>
	/// Key names for Play and Stop; a key finds a sound only if a child object has that name.
	/// </summary>
	public const string m_BGM = "BGM";
	public const string m_ButtonClick = "ButtonClick";
	public const string m_JackpotGrand = "Grand";
	public const string m_JackpotMajor = "Major";
	public const string m_JackpotMinor = "Minor";
	public void Play(string name)
	{
	    BriredorDebug.Log(name);
        
		if (!m_bSoundOn)
			return;

		if (m_AudioDic.ContainsKey(name))
		{
			if (m_AudioDic[name].volume < 0)
				return;

			BriredorDebug.Log("~~~Sound Play >>>>>>> " + name);
			m_AudioDic[name].Play();
		}
	}

	/// <summary>
	/// Stop and AllStop ignore m_bSoundOn, so sounds can still be silenced while sound is off.
	/// </summary>
	public void Stop(string name)
    {
        if (m_AudioDic.ContainsKey(name))
        {
            m_AudioDic[name].Stop();
        }
    }

    public void AllStop()
    {
        foreach (var data in m_AudioDic.Values)
        {
            data.Stop();
        }
    }
};
