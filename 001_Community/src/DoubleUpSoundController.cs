/*
 * Maps child AudioSources by GameObject name so that other scripts can play or stop them by name,
 * using names such as those in the constants.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoubleUpSoundController : MonoBehaviour
{
    public const string m_ButtonClick = "ButtonClick";
    public const string m_BGM = "BGM";
    public const string m_Win = "Win";
    public const string m_Lose = "Lose";


    public static DoubleUpSoundController Instance = null;

    void Awake()
    {
        Instance = this;

        // When two children share a name, only the first one found is kept.
        AudioSource[] mAS = GetComponentsInChildren<AudioSource>();

        foreach (AudioSource mAS_ in mAS)
        {
            if (!m_AudioDic.ContainsKey(mAS_.name))
                m_AudioDic.Add(mAS_.name, mAS_);
        }
    }

    public Dictionary<string, AudioSource> m_AudioDic = new Dictionary<string, AudioSource>();


    /// <summary>
    /// Play and Stop ignore names that are not in the dictionary.
    /// </summary>
    public void Play(string name)
    {
        if (m_AudioDic.ContainsKey(name))
        {
            BriredorDebug.Log("Doubleup Sound >>>> " + name);
            m_AudioDic[name].Play();
        }

    }

    public void Stop(string name)
    {
        if (m_AudioDic.ContainsKey(name))
        {
            m_AudioDic[name].Stop();
        }

    }
}
