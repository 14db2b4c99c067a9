/*
 * Plays the AudioSource clip on m_Audio through NGUITools.PlaySound when the NGUI event selected
 * by trigger fires on this object, at volume and pitch 1. Each handler does nothing while the
 * component is disabled or while Slot_SoundController.Instance.m_bSoundOn is false.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Sound")]
public class ButtonSoundController : MonoBehaviour
{
    public GameObject m_Audio;

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }

    public Trigger trigger = Trigger.OnClick;
    float volume = 1.0f;
    float pitch = 1.0f;

    void OnHover(bool isOver)
    {
        if (enabled)
        {
            // One hover callback serves both cases: OnMouseOver plays on entry, OnMouseOut on
            // exit.
            if ((isOver && trigger == Trigger.OnMouseOver) ||
                (!isOver && trigger == Trigger.OnMouseOut))
            {
                if(Slot_SoundController.Instance.m_bSoundOn == false)
                    return;
                NGUITools.PlaySound(m_Audio.GetComponent<AudioSource>().clip, volume, pitch);
            }
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            // isPressed tells press from release, so OnPress plays on the way down and OnRelease
            // on the way up.
            if ((isPressed && trigger == Trigger.OnPress) ||
                (!isPressed && trigger == Trigger.OnRelease))
            {
                if(Slot_SoundController.Instance.m_bSoundOn == false)
                    return;
                NGUITools.PlaySound(m_Audio.GetComponent<AudioSource>().clip, volume, pitch);
            }
        }
    }

    

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            if(Slot_SoundController.Instance.m_bSoundOn == false)
                return;
            NGUITools.PlaySound(m_Audio.GetComponent<AudioSource>().clip, volume, pitch);
        }
    }
}
