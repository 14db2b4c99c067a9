/*
 * Plays timed effects: Play starts one coroutine per entry, which waits delay seconds, activates
 * effectObject, waits duration seconds and deactivates it. All start together, so each delay
 * counts from Play; a null object skips activation but not the waits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EffectAniData
{
    public GameObject effectObject;
    public float delay;
    public float duration;
}

public class EffectAnimation : MonoBehaviour
{
    public List<EffectAniData> aniData = new List<EffectAniData>();

    public void Play()
    {
        foreach (EffectAniData d in aniData)
        {
            StartCoroutine(Animation(d));
        }
    }

    private IEnumerator Animation(EffectAniData data)
    {
        yield return new WaitForSeconds(data.delay);

        if (data.effectObject != null)
            data.effectObject.SetActive(true);

        yield return new WaitForSeconds(data.duration);

        if (data.effectObject != null)
            data.effectObject.SetActive(false);
    }
}
