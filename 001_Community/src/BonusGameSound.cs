/*
 * Collects the AudioSources under this object into a lookup by GameObject name and plays or stops
 * them by name. In Awake it fills the lookup and publishes the static Instance. In Start it uses
 * whichever BonusGameNN object exists in the scene to replace the default success, fail and pick
 * sound names with that stage's names. Play and Stop ignore names that are not in the lookup, so a
 * name only sounds if a child AudioSource carries exactly that name.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusGameSound : MonoBehaviour
{
    public static BonusGameSound Instance = null;
    /// <summary>
    /// The key is the GameObject name. If two sources share a name, the first one
    /// GetComponentsInChildren returns is kept and later ones are skipped, so Add never throws on a
    /// duplicate.
    /// </summary>
    public Dictionary<string, AudioSource> m_AudioDic = new Dictionary<string, AudioSource>();
    /// <summary>
    /// These defaults stay in use when none of the scene objects checked in Start is found.
    /// </summary>
    public string m_BGM = "BGM";
    public string m_Effect = "Effect";
    public string m_Fail = "Fail";
    public string m_Success = "Success";
    public string m_Arrow = "Arrow";
    public string m_Whistle = "Whistle";
    public string m_pick = "Pick";

    private void Awake()
    {
        Instance = this;
        // Without the includeInactive argument, only sources on active objects are collected, so a
        // child that starts inactive can never be played by name.
        AudioSource[] componentsInChildren = GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            AudioSource audioSource = componentsInChildren[i];
            if (!this.m_AudioDic.ContainsKey(audioSource.name))
            {
                this.m_AudioDic.Add(audioSource.name, audioSource);
            }
        }
    }

    private void Start()
    {
        // The first object found decides the names. For BonusGame05, the success and fail names
        // become spin sounds and m_pick keeps its default "Pick".
        if (GameObject.Find("BonusGame01") != null)
        {
            this.m_Success = "Slot_Bouns_Game_Stage_1_Pick_Success_Sound";
            this.m_Fail = "Slot_Bouns_Game_Stage_1_Pick_Fail_Sound";
            this.m_pick = "Slot_Bouns_Game_Stage_1_Pick_Button";
        }
        else if (GameObject.Find("BonusGame02") != null)
        {
            this.m_Success = "Slot_Bouns_Game_Stage_2_Pick_Success_Sound";
            this.m_Fail = "Slot_Bouns_Game_Stage_2_Pick_Fail_Sound";
            this.m_pick = "Slot_Bouns_Game_Stage_2_Pick_Button";
        }
        else if (GameObject.Find("BonusGame03") != null)
        {
            this.m_Success = "Slot_Bouns_Game_Stage_3_Pick_Success_Sound";
            this.m_Fail = "Slot_Bouns_Game_Stage_3_Pick_Fail_Sound";
            this.m_pick = "Slot_Bouns_Game_Stage_3_Pick_Button";
        }
        else if (GameObject.Find("BonusGame04") != null)
        {
            this.m_Success = "Slot_Bouns_Game_Stage_4_Pick_Success_Sound";
            this.m_Fail = "Slot_Bouns_Game_Stage_4_Pick_Fail_Sound";
            this.m_pick = "Slot_Bouns_Game_Stage_4_Pick_Button";
        }
        else if (GameObject.Find("BonusGame05") != null)
        {
            this.m_Success = "Slot_Bouns_Game_Stage_5_Spin_Button";
            this.m_Fail = "Slot_Bouns_Game_Stage_5_Spin_Reel_Sound";
        }
        else if (GameObject.Find("BonusGame06") != null)
        {
            this.m_Success = "Slot_Bouns_Game_Stage_6_Pick_Success_Sound";
            this.m_Fail = "Slot_Bouns_Game_Stage_6_Pick_Fail_Sound";
            this.m_pick = "Slot_Bouns_Game_Stage_6_Pick_Button";
        }
        else if (GameObject.Find("BonusGame07") != null)
        {
            this.m_Success = "Slot_Bouns_Game_Stage_7_Pick_Success_Sound";
            this.m_Fail = "Slot_Bouns_Game_Stage_7_Pick_Fail_Sound";
            this.m_pick = "Slot_Bouns_Game_Stage_7_Pick_Button";
        }
        else if (GameObject.Find("BonusGame08") != null)
        {
            this.m_Success = "Slot_Bouns_Game_Stage_8_Pick_Success_Sound";
            this.m_Fail = "Slot_Bouns_Game_Stage_8_Pick_Fail_Sound";
            this.m_pick = "Slot_Bouns_Game_Stage_8_Pick_Button";
        }
        else if (GameObject.Find("BonusGame09") != null)
        {
            this.m_Success = "Slot_Bouns_Game_Stage_9_Pick_Success_Sound";
            this.m_Fail = "Slot_Bouns_Game_Stage_9_Pick_Fail_Sound";
            this.m_pick = "Slot_Bouns_Game_Stage_9_Pick_Button";
        }
        else if (GameObject.Find("BonusGame10") != null)
        {
            this.m_Success = "Slot_Bouns_Game_Stage_10_Pick_Success_Sound";
            this.m_Fail = "Slot_Bouns_Game_Stage_10_Pick_Fail_Sound";
            this.m_pick = "Slot_Bouns_Game_Stage_10_Pick_Button";
        }
        BriredorDebug.Log("BGM = " + this.m_BGM + ", m_Success = " + this.m_Success);
    }

    /// <summary>
    /// In a BonusGame03 scene, Play(m_Success) only sounds if a child AudioSource is named
    /// "Slot_Bouns_Game_Stage_3_Pick_Success_Sound"; otherwise nothing happens.
    /// </summary>
    public void Play(string name)
    {
        if (this.m_AudioDic.ContainsKey(name))
        {
            this.m_AudioDic[name].Play();
        }
    }

    public void Stop(string name)
    {
        if (this.m_AudioDic.ContainsKey(name))
        {
            this.m_AudioDic[name].Stop();
        }
    }
}
